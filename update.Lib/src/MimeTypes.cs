/*
 * Keeps two in-memory maps between file extensions and content types, plus regex-based helpers
 * that classify content types and match them against accept strings. The static constructor fills
 * the maps once through BuildMimeTypes, which reads the registry first and XML settings second; it
 * can be called again later to rebuild them. Add, the lookups and BuildMimeTypes all lock on
 * typeof(MimeTypes). AddToRegistry writes only to the registry, so the maps see its entries after
 * the next BuildMimeTypes call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Settings;
using update.Lib.Logging;
using update.Lib.Xml;

namespace update.Lib
{
    public static class MimeTypes
    {
        /// <summary>
        /// Both maps are kept in lower case. When a key repeats, the last Add wins, so later
        /// sources override earlier ones.
        /// </summary>
        private static readonly Dictionary<string, string> _extensionToMimeType = new Dictionary<string, string>();
        /// <summary>
        /// Holds one extension per content type, so when ".jpg" and ".jpeg" both map to the same
        /// type, GetExtension returns whichever was added last. Only keys are lowered; values keep
        /// the case they were added with.
        /// </summary>
        private static readonly Dictionary<string, string> _mimeTypeToExtension = new Dictionary<string, string>();

        /// <summary>
        /// Used only by GetExtension to cut text that follows an extension-style input.
        /// </summary>
        private static readonly char[] _mimeTypeDelimiters = new[] {'/', ' ', '\t'};

        /// <summary>
        /// IgnoreCase and CultureInvariant let "Application/JSON" match the lower-case patterns.
        /// </summary>
        private const RegexOptions Options =
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant;

        /// <summary>
        /// Matches structured types such as application/atom+xml. The suffix group requires a "+",
        /// so plain application/xml does not match here.
        /// </summary>
        private static readonly Regex _rexApplicationXml =
            new Regex(@"^application/(?:[a-z]+\+)xml(\s|;|$)", Options);

        /// <summary>
        /// Not anchored at the start, so it also matches inside a longer accept list.
        /// </summary>
        private static readonly Regex _rexPlainXml = new Regex(@"(application|text)\/xml(\s|;|$)", Options);
        /// <summary>
        /// Unanchored like the plain XML pattern. The tail needs whitespace, a semicolon or the
        /// end, so "application/jsonp" does not match.
        /// </summary>
        private static readonly Regex _rexJson = new Regex(@"(application|text)\/json(\s|;|$)", Options);
        /// <summary>
        /// Anchored, so only a leading entry counts: "text/html;charset=utf-8" matches, but
        /// "application/xml text/html" does not.
        /// </summary>
        private static readonly Regex _rexHtml = new Regex(@"^text\/html(\s|;|$)", Options);
        private static readonly Regex _rexUrlEncoded = new Regex(@"^application\/x-www-form-urlencoded(\s|;|$)", Options);

        /// <summary>
        /// Parameters follow a semicolon, so "multipart/form-data; boundary=x" matches.
        /// </summary>
        private static readonly Regex _rexMultiPartFormData = new Regex(@"^multipart\/form-data(\s|;|$)", Options);
        private static readonly Regex _rexMultiPartMixed = new Regex(@"^multipart\/mixed(\s|;|$)", Options);

        public const string Json = "application/json";
        public const string Xml = "application/xml";
        public const string Html = "text/html";
        public const string Text = "text/plain";
        public const string Css = "text/css";
        public const string JavaScript = "application/x-javascript";

        public const string AcceptEverything = "*/*";

        /// <summary>
        /// The maps are filled from the registry and settings once, when the type is first used.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static MimeTypes()
        {
            // Both sources are read with the default flags, and read failures are caught and
            // logged inside BuildMimeTypes.
            BuildMimeTypes();
        }


        /// <summary>
        /// Returns null for a null name, a name with no extension or an extension not in the map.
        /// </summary>
        [CanBeNull]
        public static string GetMimeType([CanBeNull] string fileName)
        {
            // Only the extension counts, including its dot, e.g. "report.PDF" becomes ".pdf".
            var extension = Path.GetExtension(fileName);
            // A name that ends in a dot, such as "file.", also gives an empty extension here.
            if (string.IsNullOrEmpty(extension)) return null;

            string mimeType;
            // Taking the same lock as BuildMimeTypes makes a lookup wait for a running rebuild to
            // finish.
            lock (typeof (MimeTypes))
                _extensionToMimeType.TryGetValue(extension.ToLower(CultureInfo.CurrentCulture), out mimeType);
            return mimeType;
        }

        /// <summary>
        /// Returns null for null or an unknown type. Parameters are not stripped, so "text/html;
        /// charset=utf-8" is looked up as a whole string and is not found.
        /// </summary>
        [CanBeNull]
        public static string GetExtension([CanBeNull] string mimeType)
        {
            if (mimeType == null) return null;

            // Input that already starts with a dot is treated as an extension. Anything after the
            // first slash or whitespace is cut off.
            if (mimeType.StartsWith(".", StringComparison.CurrentCulture))
            {
                // For ".txt text/plain" the first delimiter is at index 4, so ".txt" is returned.
                // Index 0 cannot occur because the text starts with a dot, and -1 returns the
                // input unchanged.
                var index = mimeType.IndexOfAny(_mimeTypeDelimiters);
                if (index <= 0) return mimeType;
                return mimeType.Substring(0, index);
            }

            string extension;
            lock (typeof (MimeTypes))
                _mimeTypeToExtension.TryGetValue(mimeType.ToLower(CultureInfo.CurrentCulture), out extension);
            return extension;
        }


        /// <summary>
        /// Overwrites both directions. After Add("text/plain", ".txt") and Add("text/plain",
        /// ".log"), both extensions still map to text/plain, but text/plain maps back only to
        /// ".log".
        /// </summary>
        public static void Add(string mimeType, string extension)
        {
            // Null on either side is ignored. Registry entries with no Extension value therefore
            // add nothing.
            if (mimeType == null || extension == null) return;

            // BuildMimeTypes calls Add while it already holds this lock. Monitor locks are
            // reentrant, so this does not deadlock.
            lock (typeof (MimeTypes))
            {
                _extensionToMimeType[extension.ToLower(CultureInfo.CurrentCulture)] = mimeType;
                _mimeTypeToExtension[mimeType.ToLower(CultureInfo.CurrentCulture)] = extension;
            }
        }


        /// <summary>
        /// Writes two places under HKEY_CLASSES_ROOT: the content type key gets an Extension value
        /// and the extension key gets a Content Type value. The in-memory maps are left alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static void AddToRegistry(string mimeType, string extension)
        {
            // Fills in values only where they are missing. An existing Extension or Content Type
            // value is never overwritten.
            var keyPath = @"MIME\Database\Content Type\" + mimeType;
            bool keyExists;
            using (var mimeKey = Registry.ClassesRoot.OpenSubKey(keyPath, false))
            {
                keyExists = mimeKey != null;
                // The key is opened read-only for the check and reopened writable only when the
                // value is missing.
                if (keyExists && mimeKey.GetValue("Extension") == null)
                    using (var mimeKeyWr = Registry.ClassesRoot.OpenSubKey(keyPath, true))
                    {
                        if (mimeKeyWr != null)
                            mimeKeyWr.SetValue("Extension", extension);
                    }
            }
            if (!keyExists)
            {
                using (var mimeKey = Registry.ClassesRoot.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (mimeKey != null)
                        mimeKey.SetValue("Extension", extension);
                }
            }

            // The extension string is the key name directly under the root, so ".log" names the
            // key ".log".
            keyPath = extension;
            using (var extKey = Registry.ClassesRoot.OpenSubKey(keyPath, false))
            {
                keyExists = extKey != null;
                if (keyExists && extKey.GetValue("Content Type") == null)
                    using (var extKeyWr = Registry.ClassesRoot.OpenSubKey(keyPath, true))
                    {
                        if (extKeyWr != null)
                            extKeyWr.SetValue("Content Type", mimeType);
                        // Returns right after filling in a missing value, so it never reaches the
                        // create branch below.
                        return;
                    }
            }
            if (!keyExists)
            {
                using (var extKey = Registry.ClassesRoot.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (extKey != null)
                        extKey.SetValue("Content Type", mimeType);
                }
            }
        }

        /// <summary>
        /// The flags pick the sources. For example, BuildMimeTypes(false, true) leaves only the
        /// types defined in settings.
        /// </summary>
        public static void BuildMimeTypes(bool readFromRegistry = true, bool readFromSettings = true)
        {
            // Rebuilds under a type-wide lock. The maps are cleared first, but readers take the
            // same lock, so they never see them empty.
            lock (typeof (MimeTypes))
            {
                // With both flags false, the maps simply stay empty.
                _extensionToMimeType.Clear();
                _mimeTypeToExtension.Clear();

                // Registry entries load first, and settings loaded afterwards override them for
                // the same key.
                if (readFromRegistry)
                {
                    try
                    {
                        using (var mimeTypeKey = Registry.ClassesRoot.OpenSubKey(@"MIME\Database\Content Type", false))
                        {
                            if (mimeTypeKey != null)
                            {
                                // Each subkey name is itself a content type.
                                var subKeyNames = mimeTypeKey.GetSubKeyNames();
                                foreach (var mimeTypeName in subKeyNames)
                                {
                                    using (var subKey = mimeTypeKey.OpenSubKey(mimeTypeName))
                                    {
                                        if (subKey == null) continue;

                                        // A missing Extension value, or one that is not a string,
                                        // becomes null, and Add then skips it.
                                        var extension = subKey.GetValue("Extension", null) as string;
                                        Add(mimeTypeName, extension);
                                        subKey.Close();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading is logged, and any types already added stay in
                        // the maps.
                        Log.Current.Warning(LogFacilities.Default, "Failed to read mime types from registry. Continuing...", ex);
                    }
                }

                if (readFromSettings)
                {
                    try
                    {
                        XmlNode root = null;
                        // Uses the running application's settings provider when there is one.
                        // Otherwise it reads the settings file directly.
                        if (ComponentModel.Application.IsInitialized)
                        {
                            // TryGet can yield null, which leaves root null so nothing is read
                            // from settings.
                            var xmlSettingsProvider = ComponentModel.Application.Current.TryGet<IXmlSettingsProvider>();
                            if (xmlSettingsProvider != null)
                                root = xmlSettingsProvider.GetSection(null);
                        }
                        else
                        {
                            var settings = XmlFileSettingsManager.TryGetSettings(new string[0]);
                            if (settings != null)
                                root = settings.XmlRootNode;
                        }

                        if (root != null)
                        {
                            // "//" finds MimeType elements anywhere, in document order, so a later
                            // element overrides an earlier one with the same key.
                            var mimeTypeNodes = root.SelectNodes("//MimeTypes/MimeType");
                            if (mimeTypeNodes != null)
                                foreach (XmlNode mimeTypeNode in mimeTypeNodes)
                                {
                                    var mimeType = mimeTypeNode.GetAttributeValue("contentType", null);
                                    var extension = mimeTypeNode.GetAttributeValue("extension", null);

                                    // An element missing either attribute, such as one without
                                    // extension, is skipped.
                                    if (mimeType != null && extension != null)
                                        Add(mimeType, extension);
                                }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Registry entries, and settings entries added before the failure, stay in
                        // the maps.
                        Log.Current.Warning(LogFacilities.Default, "Failed to read MIME types from XML settings. Continuing...", ex);
                    }
                }
            }
        }


        /// <summary>
        /// "application/atom+xml; charset=utf-8" matches the suffix pattern. "image/svg+xml"
        /// matches neither, because the suffix pattern requires application/ and the plain one
        /// requires "/xml".
        /// </summary>
        public static bool IsXml(this string contentType)
        {
            // Counts both plain XML and any "+xml" type as XML.
            return !string.IsNullOrEmpty(contentType) && (_rexPlainXml.IsMatch(contentType) || _rexApplicationXml.IsMatch(contentType));
        }

        /// <summary>
        /// "text/xml" is true, but "application/rss+xml" is false, because the "+" form is
        /// excluded.
        /// </summary>
        public static bool IsPlainXml(string contentType)
        {
            return !string.IsNullOrEmpty(contentType) && _rexPlainXml.IsMatch(contentType);
        }

        public static bool IsJson(string contentType)
        {
            return !string.IsNullOrEmpty(contentType) && _rexJson.IsMatch(contentType);
        }

        public static bool IsHtml(string contentType)
        {
            return !string.IsNullOrEmpty(contentType) && _rexHtml.IsMatch(contentType);
        }

        public static bool IsUrlEncoded(string contentType)
        {
            return !string.IsNullOrEmpty(contentType) && _rexUrlEncoded.IsMatch(contentType);
        }

        public static bool IsMultipartFormData(string contentType)
        {
            return !string.IsNullOrEmpty(contentType) && _rexMultiPartFormData.IsMatch(contentType);
        }

        public static bool IsMultipartMixed(string contentType)
        {
            return !string.IsNullOrEmpty(contentType) && _rexMultiPartMixed.IsMatch(contentType);
        }


        /// <summary>
        /// Passes the accept string to the content-type patterns, so plain XML is found anywhere in
        /// it, while "+xml" types count only as the first entry.
        /// </summary>
        public static bool AcceptsXml(this string accept)
        {
            return IsXml(accept);
        }

        public static bool AcceptsJson(this string accept)
        {
            return IsJson(accept);
        }

        public static bool AcceptsHtml(string accept)
        {
            return IsHtml(accept);
        }

        public static bool AcceptsEverything(this string accept)
        {
            return accept != null && accept.IndexOf(AcceptEverything, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool Accepts(this string accept, string contentType)
        {
            // An empty accept only matches an empty content type.
            if (string.IsNullOrEmpty(accept)) return string.IsNullOrEmpty(contentType);

            // XML and JSON match by family rather than exact text. Accept "text/xml" with content
            // "application/xml" gives IsXml true, and then AcceptsXml("text/xml") is true.
            if (IsXml(contentType)) return AcceptsXml(accept);
            if (IsJson(contentType)) return AcceptsJson(accept);

            // A non-empty accept with no content type is treated as a match.
            if (string.IsNullOrEmpty(contentType)) return true;

            // Any parameters on the content type must appear literally. "text/html" is found in
            // "text/html;q=0.8", but "text/html; charset=utf-8" is not found in "text/html".
            return accept.IndexOf(contentType, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static string AcceptToContentType(string accept)
        {
            // Null and empty input are returned as given.
            if (string.IsNullOrEmpty(accept)) return accept;

            var index = accept.IndexOf(',');
            var contentType = index < 0 ? accept : accept.Substring(0, index);
            index = contentType.IndexOf(";", StringComparison.Ordinal);
            if (index >= 0) contentType = contentType.Substring(0, index);
            // "Text/HTML;q=0.9, application/json" gives the first entry "Text/HTML;q=0.9", which
            // is cut at ";" and lowered to "text/html".
            contentType = contentType.Trim().ToLowerInvariant();

            if (string.CompareOrdinal(contentType, AcceptEverything) == 0) return null;

            return contentType;
        }


        /// <summary>
        /// The first value acts as the accept string, so the check is not symmetric. ("text/plain;
        /// charset=utf-8", "text/plain") is true, but swapping the two gives false.
        /// </summary>
        public static bool AreEquivalent(string contentType, string otherContentType)
        {
            // One value empty and the other not means the two are never equivalent.
            if (string.IsNullOrEmpty(contentType) != string.IsNullOrEmpty(otherContentType)) return false;

            // When both values are empty, Accepts returns true.
            return Accepts(contentType, otherContentType);
        }
    }
}
