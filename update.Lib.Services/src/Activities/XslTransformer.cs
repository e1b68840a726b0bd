/*
 * Runs an XSLT stylesheet over an XML document and returns the output as a string. Each input can
 * be given inline or as a file name, and inline text always takes precedence over the file.
 * Compiled stylesheets come from GetCompiledTransformFromFile or GetCompiledTransformFromString,
 * which share one static cache guarded by a lock. MakePath resolves file names for both
 * stylesheets and documents. Execute validates the inputs, obtains a compiled transform, writes
 * the output into memory and decodes it without the encoding preamble.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib.Services.Activities
{
    /// <summary>
    /// Represents an activity that executes a
    /// XSL transformation on an XML file or string.
    /// </summary>
    public sealed class XslTransformer : CodeActivity<string>
    {
        /// <summary>
        /// The XSL transformation as a XML string.
        /// </summary>
        [Description("The XSL transformation as an XML string.")]
        public InArgument<string> Xslt { get; set; }

        /// <summary>
        /// The filename of the XSL transformation.
        /// </summary>
        [Description("The filename of the XSL transformation.")]
        public InArgument<string> XsltFileName { get; set; }

        /// <summary>
        /// The XML to be transformed.
        /// </summary>
        [Description("The XML to be transformed.")]
        public InArgument<string> Xml { get; set; }

        /// <summary>
        /// The filename of the XML to be transformed.
        /// </summary>
        [Description("The filename of the XML to be transformed.")]
        public InArgument<string> XmlFileName { get; set; }

        /// <summary>
        /// If true (default) the XSL transformation will be cached.
        /// </summary>
        [Description("If true (default) the XSL transformation will be cached.")]
        [RequiredArgument]
        [DefaultValue(true)]
        public InArgument<bool> UseCache { get; set; }

        /// <summary>
        /// Object used by XSL transformation
        /// </summary>
        [Description("Object used by XSL transformation")]
        [DefaultValue(null)]
        public InArgument<object> UtilityObject { get; set; }

        /// <summary>
        /// Enables logging (default is false).
        /// </summary>
        [DefaultValue(false)]
        public InArgument<bool> LoggingEnabled { get; set; }

        /// <summary>
        /// Trusted XSLT (default is false).
        /// </summary>
        [DefaultValue(false)]
        public InArgument<bool> XsltScriptsEnabled { get; set; }

        /// <summary>
        /// Shared writer settings: no XML declaration, indented output, and UTF-8 without a
        /// byte-order mark. They format logged XML and serve as output settings when a transform
        /// provides none.
        /// </summary>
        private static readonly XmlWriterSettings _settings = new XmlWriterSettings
        {
            OmitXmlDeclaration = true,
            Indent = true,
            Encoding = new UTF8Encoding(false)
        };

        /// <summary>
        /// Process-wide cache of compiled stylesheets shared by every instance, keyed by the hash
        /// code of the resolved file path or of the stylesheet text; every access holds a lock on
        /// this dictionary.
        /// </summary>
        private static readonly IDictionary<int, XslCompiledTransform> _transforms = new Dictionary<int, XslCompiledTransform>();

        /// <summary>
        /// Executes the code of this activity.
        /// </summary>
        protected override string Execute(CodeActivityContext context)
        {
            // obtain values passed as parameters
            var xml = context.GetValue(Xml);
            var xmlFileName = context.GetValue(XmlFileName);
            var useCache = context.GetValue(UseCache);
            var xslt = context.GetValue(Xslt);
            var xsltFileName = context.GetValue(XsltFileName);
            var utilityObject = context.GetValue(UtilityObject);
            var loggingEnabled = context.GetValue(LoggingEnabled);
            var xsltScriptsEnabled = context.GetValue(XsltScriptsEnabled);

            if (loggingEnabled)
            {
                Log.Current.Info(LogFacilities.XslTransformerActivity, "Parameters:");
                // Both inputs are pretty-printed with the shared settings for the log only; the
                // transformation itself uses the original strings.
                Log.Current.Info(LogFacilities.XslTransformerActivity, string.Format(CultureInfo.InvariantCulture, "Xml:\n\r {0}", xml.ToXmlString(_settings)));
                Log.Current.Info(LogFacilities.XslTransformerActivity, string.Format(CultureInfo.InvariantCulture, "XmlFileName: {0}", xmlFileName));
                Log.Current.Info(LogFacilities.XslTransformerActivity, string.Format(CultureInfo.InvariantCulture, "UseCache: {0}", useCache));
                Log.Current.Info(LogFacilities.XslTransformerActivity, string.Format(CultureInfo.InvariantCulture, "Xslt:\n\r {0}", xslt.ToXmlString(_settings)));
                Log.Current.Info(LogFacilities.XslTransformerActivity, string.Format(CultureInfo.InvariantCulture, "XsltFileName: {0}", xsltFileName));
                Log.Current.Info(LogFacilities.XslTransformerActivity, string.Format(CultureInfo.InvariantCulture, "XsltScriptsEnabled: {0}", xsltScriptsEnabled));
            }

            // Each input needs at least one source, and an empty string counts as missing.
            if (string.IsNullOrEmpty(xml) && string.IsNullOrEmpty(xmlFileName))
            {
                throw new ArgumentException(@"Failed to execute XSLT transformation! Both arguments 'Xml' and 'XmlFileName' have no value.");
            }

            if (string.IsNullOrEmpty(xslt) && string.IsNullOrEmpty(xsltFileName))
            {
                throw new ArgumentException(@"Failed to execute XSLT transformation! Both arguments 'Xslt' and 'XsltFileName' have no value.");
            }

            // Inline Xslt wins; the file name is used only when Xslt is null or empty.
            var transform = string.IsNullOrEmpty(xslt)
                ? GetCompiledTransformFromFile(xsltFileName, useCache, xsltScriptsEnabled)
                : GetCompiledTransformFromString(xslt, useCache, xsltScriptsEnabled);

            // apply the transformation and return the result
            var html = string.Empty;

            // The output is collected in memory and decoded once the transform has finished.
            using (var stream = new MemoryStream())
            {
                // The transform's own output settings control the written encoding and format; the
                // shared settings are only a fallback.
                using (var writer = XmlWriter.Create(stream, transform.OutputSettings ?? _settings))
                using (var reader = CreateXmlReader(xml, xmlFileName))
                {
                    // A utility object is registered as an extension object under
                    // urn:UtilityObject, so stylesheets reach its public methods through a prefix
                    // bound to that namespace.
                    if (utilityObject != null)
                    {
                        var isArgList = new XsltArgumentList();
                        isArgList.AddExtensionObject("urn:UtilityObject", utilityObject);

                        transform.Transform(reader, isArgList, writer);
                    }
                    else
                    {
                        transform.Transform(reader, writer);
                    }
                }

                // Reading happens after the inner usings have disposed the writer, so all output
                // has been flushed into the stream. The decode skips as many leading bytes as the
                // encoding's preamble has: for UTF-8 with a byte-order mark that is 3, so a
                // 103-byte stream yields 100 bytes of text.
                var preambleLength = transform.OutputSettings.Encoding.GetPreamble().Length;
                html = transform.OutputSettings.Encoding.GetString(stream.ToArray(), preambleLength, (int)(stream.Length - preambleLength));
            }

            var result = html;

            if (loggingEnabled)
            {
                Log.Current.Info(LogFacilities.XslTransformerActivity, string.Format(CultureInfo.InvariantCulture, "transformation result:\n\r {0}", result.ToXmlString(_settings)));
            }

            return result;
        }

        /// <summary>
        /// Gets the compiled transform.
        /// </summary>
        /// <param name="xsltFileName">Name of the XSL transform file.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        /// <param name="xsltScriptsEnabled">if set to <c>true</c> [XSLT scripts enabled].</param>
        /// <returns></returns>
        public static XslCompiledTransform GetCompiledTransformFromFile(string xsltFileName, bool useCache, bool xsltScriptsEnabled)
        {
            // The path is resolved before hashing, so names that resolve to the same path, such as
            // one using an environment variable and its expanded form, share one cache entry.
            xsltFileName = MakePath(xsltFileName);

            // Without caching, the stylesheet is compiled on every call and never stored.
            if (!useCache)
            {
                return CreateCompiledTransformFromFile(xsltFileName, xsltScriptsEnabled);
            }

            XslCompiledTransform transform;

            // Compiling inside the lock means concurrent callers for a missing key wait and the
            // stylesheet is compiled only once; callers for other keys wait as well.
            lock (_transforms)
            {
                var key = xsltFileName.GetHashCode();
                if (!_transforms.TryGetValue(key, out transform))
                {
                    transform = CreateCompiledTransformFromFile(xsltFileName, xsltScriptsEnabled);
                    _transforms[key] = transform;
                }
            }

            return transform;
        }

        /// <summary>
        /// Creates the compiled transform from file.
        /// </summary>
        /// <param name="xslt">The path of the XSL transform file to compile.</param>
        /// <param name="xsltScriptsEnabled">if set to <c>true</c> scripts are enabled in the XSLT.</param>
        /// <returns></returns>
        private static XslCompiledTransform CreateCompiledTransformFromFile(string xslt, bool xsltScriptsEnabled)
        {
            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(xslt))
            {
                // TrustedXslt enables script blocks and the document() function, while Default
                // disables both; the XmlUrlResolver resolves xsl:include and xsl:import
                // references.
                transform.Load(reader, xsltScriptsEnabled ? XsltSettings.TrustedXslt : XsltSettings.Default, new XmlUrlResolver());
            }
            return transform;
        }

        /// <summary>
        /// Gets the compiled transform.
        /// </summary>
        /// <param name="xslt">The XSL transform.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        /// <param name="xsltScriptsEnabled">if set to <c>true</c> [XSLT scripts enabled].</param>
        /// <returns></returns>
        public static XslCompiledTransform GetCompiledTransformFromString(string xslt, bool useCache, bool xsltScriptsEnabled)
        {
            // Same caching rules as the file variant, but the key is the hash of the whole
            // stylesheet text, so any change to the text creates a new entry.
            if (!useCache)
            {
                return CreateCompiledTransformFromString(xslt, xsltScriptsEnabled);
            }

            XslCompiledTransform transform;

            lock (_transforms)
            {
                var key = xslt.GetHashCode();
                if (!_transforms.TryGetValue(key, out transform))
                {
                    transform = CreateCompiledTransformFromString(xslt, xsltScriptsEnabled);
                    _transforms[key] = transform;
                }
            }

            return transform;
        }

        /// <summary>
        /// Creates the compiled transform from string.
        /// </summary>
        /// <param name="xslt">The contents of the XSL transform to compile.</param>
        /// <param name="xsltScriptsEnabled">if set to <c>true</c> scripts are enabled in the XSLT.</param>
        /// <returns></returns>
        private static XslCompiledTransform CreateCompiledTransformFromString(string xslt, bool xsltScriptsEnabled)
        {
            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(new StringReader(xslt)))
            {
                transform.Load(reader, xsltScriptsEnabled ? XsltSettings.TrustedXslt : XsltSettings.Default, new XmlUrlResolver());
            }
            return transform;
        }

        /// <summary>
        /// Creates the XML reader.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="xmlFileName">Name of the XML file.</param>
        /// <returns></returns>
        private static XmlReader CreateXmlReader(string xml, string xmlFileName)
        {
            // Inline XML wins over XmlFileName, matching the rule for the stylesheet; the file
            // name goes through MakePath.
            return string.IsNullOrEmpty(xml) ? XmlReader.Create(MakePath(xmlFileName)) : XmlReader.Create(new StringReader(xml));
        }

        /// <summary>
        /// Makes the path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private static string MakePath(string fileName)
        {
            // Any name containing "://", such as an http or file URL, is passed through untouched
            // for XmlReader to fetch.
            if (fileName.IndexOf("://", StringComparison.Ordinal) >= 0)
            {
                return fileName;
            }

            // Environment variables are expanded first, then relative names are anchored at the
            // application base directory: "%TEMP%\a.xsl" becomes rooted once TEMP expands to an
            // absolute path, while "xsl\a.xsl" is combined with BaseDirectory.
            fileName = Environment.ExpandEnvironmentVariables(fileName);
            if (!Path.IsPathRooted(fileName))
            {
                fileName = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, fileName);
            }

            return fileName;
        }
    }
}
