using System.Globalization;
using System.Xml;

namespace update.Lib.Contracts.Settings {
    /// <summary>
    /// A loaded settings document.
    /// </summary>
    public interface IXmlSettings {
        XmlNode XmlRootNode { get; }
        /// <summary>Gets the file the settings come from.</summary>
        string Location { get; }
    }

    /// <summary>
    /// Gives the culture to format with.
    /// </summary>
    public interface ICultureInfoProvider {
        CultureInfo CultureInfo { get; }
        CultureInfo GetCultureInfo(CultureInfo fallback);
    }
}
