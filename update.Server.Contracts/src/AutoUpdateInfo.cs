/*
 * Holds one product's update record, exposing its Version also as text so it can be set and read
 * as a string, with a copy method and a one-line summary.
 */
namespace update.Server.Contracts
{
    using System;

    public class AutoUpdateInfo
    {
        public string Product { get; set; }

        public Version Version { get; set; }

        public string VersionString {
            get {
                return Version == null ? null : Version.ToString();
            }
            // Null or whitespace input is ignored and keeps the current Version; other text goes
            // through Version.Parse, which throws on malformed input. For example, "1.2.3" becomes
            // major 1, minor 2, build 3.
            set {
                if (String.IsNullOrWhiteSpace(value))
                    return;
                Version = Version.Parse(value);
            }
        }

        public bool IsMandatory { get; set; }

        public string Url { get; set; }

        public string Description { get; set; }

        public string InfoOriginPath { get; set; }

        /// <summary>
        /// Both copies share one Version object, which is immutable.
        /// </summary>
        public AutoUpdateInfo Clone()
        {
            return new AutoUpdateInfo {
                    Product = Product,
                    Version = Version,
                    IsMandatory = IsMandatory,
                    Url = Url,
                    Description = Description,
                    InfoOriginPath = InfoOriginPath
            };
        }

        public override string ToString()
        {
            // InfoOriginPath is not included in this text.
            return String.Format("Product: {0} Version: {1} IsMandatory: {2} Url: {3} Description: {4}", Product, VersionString, IsMandatory, Url, Description);
        }
    }
}
