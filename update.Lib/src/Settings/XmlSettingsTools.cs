#region Usings

using System;
using System.Globalization;

#endregion

namespace update.Lib.Settings
{
    /// <summary>
    ///     Provides easy access to XML settings paths for use
    ///     with XML settings readers.
    /// </summary>
    public static class XmlSettingsTools
    {
        #region Public Methods

        /// <summary>
        ///     Gets the xpath for a specific generic type node.
        /// </summary>
        /// <param name="baseXpath">
        ///     The base 'lookup' xpath (for instance:  //settings/objects/widget).
        /// </param>
        /// <param name="type">
        ///     The type for which to perform the search.
        /// </param>
        /// <returns>
        ///     Returns a usable XPath expression string, created from the specified parameters.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="baseXpath" /> is null.
        ///      - or -
        ///     <paramref name="type" /> is null.
        /// </exception>
        public static string GetXPathForType(string baseXpath, Type type)
        {
            // The base path is not escaped, so it must already be a valid XPath.
            if (baseXpath == null)
                throw new ArgumentNullException(nameof(baseXpath));

            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // For example "//settings/objects/widget" and System.String give
            // //settings/objects/widget[@type='System.String']; the full type name is placed
            // inside single quotes unescaped.
            return string.Format(
                CultureInfo.InvariantCulture, "{0}[@type='{1}']", baseXpath, type.FullName);
        }

        #endregion
    }
}
