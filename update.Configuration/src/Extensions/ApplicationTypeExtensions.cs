using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    /// <summary>Application type extension methods.</summary>
    public static class ApplicationTypeExtensions
    {
        /// <summary>Converts this instance to the application name.</summary>
        /// <param name="applicationType">The application type.</param>
        /// <returns>The converted name.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static String ToApplicationName(this ApplicationType applicationType)
        {
            // Unknown has no name, so it maps to null.
            if (applicationType == ApplicationType.Unknown)
            {
                return null;
            }

            // E.g. a type named Web becomes "update.web".
            return String.Format(CultureInfo.InvariantCulture,"update.{0}", applicationType.ToString().ToLowerInvariant());
        }

        /// <summary>Converts the application name to a matching type.</summary>
        /// <param name="applicationName">The application name.</param>
        /// <returns>The matching type.</returns>
        public static ApplicationType FromApplicationName(this String applicationName)
        {
            ApplicationType applicationType;
            // Removes every "update." occurrence, not only a prefix, and ignores case. A null name
            // throws; other unparsable names give Unknown.
            if (!update.Lib.Enum<ApplicationType>.TryParse(applicationName.Replace("update.", String.Empty), true, out applicationType))
            {
                applicationType = ApplicationType.Unknown;
            }
            return applicationType;
        }
    }
}
