#region Usings

using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.IO;

#endregion

namespace update.Lib.Settings
{
    /// <summary>
    ///     Manages settings for an application using an XML backend
    ///     store using standard .NET configuration models.
    /// </summary>
    public sealed class ApplicationSettingsProvider : SettingsProvider, IApplicationSettingsProvider
    {
        #region Constants and Fields

        /// <summary>
        ///     The XML root element name.
        /// </summary>
        private const string RootElementName = "update";

        /// <summary>
        ///     The default product title.
        /// </summary>
        private const string DefaultProduct = "TNT";

        private const string DefaultProductSuite = "update.CRM";

        /// <summary>
        ///     Contains applicaiton settings for this settings provider.
        /// </summary>
        private readonly NameValueCollection _settingValues = new NameValueCollection();

        public const string WebUniqueIdRegistryKeyName = @"UpdateCRM";
        public const string WebUniqueIdRegistryKeyValueName = @"WebUniqueID";
        public const string WebUniqueProtocolKeyName = @"crmlauncher:";
        private static string _webApplicationIdentifier;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the ApplicationSettingsProvider class.
        /// </summary>
        public ApplicationSettingsProvider()
        {
            ApplicationName = string.Empty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets application name for this setting provider.
        /// </summary>
        /// <remarks>
        ///     Goes unused and set as an empty string.
        /// </remarks>
        public override string ApplicationName { get; set; }

        /// <summary>
        ///     Initializes with default settings.
        /// </summary>
        /// <param name="name">
        ///     A friendly name for the provider.
        /// </param>
        /// <param name="config">
        ///     A collection of the name/value pairs representing the provider-specific attributes specified in the configuration for this provider.
        /// </param>
        public override void Initialize(string name, NameValueCollection config)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = "UpdateSettingsProvider";
            }
            // The config argument is not passed on; the base class receives the provider's own
            // empty collection, so configured attributes are never applied.
            base.Initialize(name, _settingValues);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Returns the collection of setting property values.
        /// </summary>
        /// <param name="context">
        ///     A <see cref="T:System.Configuration.SettingsContext" /> describing the current application usage.
        /// </param>
        /// <param name="collection">
        ///     A <see cref="T:System.Configuration.SettingsPropertyCollection" /> containing the settings property group whose values are to be retrieved.
        /// </param>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
            SettingsPropertyCollection collection)
        {
            var values = new SettingsPropertyValueCollection();
            // The section is read once per call, so every property in the collection is resolved
            // against the same file snapshot.
            XElement section = ReadUserSettings(GetSectionName(context));
            foreach (SettingsProperty setting in collection)
            {
                var value = new SettingsPropertyValue(setting);
                // Any application-scoped setting aborts the whole read, not just that property; a
                // property with neither or both scope attributes throws
                // ConfigurationErrorsException from IsUserSetting instead.
                if (!IsUserSetting(setting))
                {
                    throw new NotSupportedException("This settings provider supports user settings only!");
                }
                // A value missing from the file falls back to the property's DefaultValue, so null
                // here means both the file and the default are absent.
                object serializedValue = ReadSerializedValue(section, setting);
                if (serializedValue != null)
                {
                    value.SerializedValue = serializedValue;
                }
                else
                {
                    // With no stored or default text, the value is explicitly null rather than
                    // left for the base class to deserialize.
                    value.PropertyValue = null;
                }
                // Freshly loaded values start clean so that SetPropertyValues writes only what the
                // caller has changed since.
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        /// <summary>
        ///     Iterates over the setting property values collection, saving off any previously marked dirty properties.
        /// </summary>
        /// <param name="context">
        ///     A <see cref="T:System.Configuration.SettingsContext" />, indicating the current applicaiton usage.
        /// </param>
        /// <param name="collection">
        ///     A <see cref="T:System.Configuration.SettingsPropertyValueCollection" /> containing the setting property group whose values are to be retrieved.
        /// </param>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            // The file is re-read before writing, so entries for other sections and properties
            // already on disk are kept.
            XElement section = ReadUserSettings(GetSectionName(context));
            bool dirty = false;
            foreach (SettingsPropertyValue value in collection)
            {
                if (!IsUserSetting(value.Property))
                {
                    throw new NotSupportedException("This settings provider supports user settings only!");
                }
                // Clean values are skipped; if none are dirty the file is not touched at all, not
                // even created.
                if (!value.IsDirty) continue;
                XElement element = ToXml(value);
                WriteValue(section, element);
                // Dirty flags are cleared as values are written, before the save, so a failed save
                // leaves them marked clean.
                value.IsDirty = false;
                dirty = true;
            }

            if (dirty)
            {
                string path = GetPath();
                // GetPath always ends in a file name under Directory, so a parent directory
                // normally exists; it is created on the first save.
                string directory = Path.GetDirectoryName(path);
                if (directory != null)
                    System.IO.Directory.CreateDirectory(directory);

                // ReadUserSettings always attaches the section to a document, either loaded or
                // newly built, so Document is set here.
                Assumes.NotNull(section.Document);
                section.Document.Save(path);
            }
        }

        /// <summary>
        ///     Throws NotSupportedException.
        /// </summary>
        /// <param name="context">
        ///     A <see cref="T:System.Configuration.SettingsContext" /> describing the current application usage.
        /// </param>
        /// <param name="property">
        ///     The property to fetch.
        /// </param>
        public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty property)
        {
            throw new NotSupportedException("Get Previous Version is not supported");
        }

        /// <summary>
        ///     Does nothing.
        /// </summary>
        /// <param name="context">
        ///     A <see cref="T:System.Configuration.SettingsContext" /> describing the current applicaiton usage.
        /// </param>
        public void Reset(SettingsContext context)
        {
        }

        /// <summary>
        ///     Does nothing.
        /// </summary>
        /// <param name="context">
        ///     A <see cref="T:System.Configuration.SettingsContext" /> describing the current application usage.
        /// </param>
        /// <param name="properties">
        ///     A <see cref="T:System.Configuration.SettingsPropertyCollection" /> containing the settings property group whose values are to be retrieved.
        /// </param>
        public void Upgrade(SettingsContext context, SettingsPropertyCollection properties)
        {
        }

        #endregion

        /// <summary>
        ///     Reads the user settings from the backend store.
        /// </summary>
        /// <param name="sectionName">
        ///     The name of the application settings (section) for which to read.
        /// </param>
        /// <returns>
        ///     Returns an <see cref="XElement" /> containing all settings for the 
        ///     specified section.
        /// </returns>
        [NotNull]
        private static XElement ReadUserSettings(string sectionName)
        {
            // Loads the settings file or builds an empty document, ensuring the root and the named
            // section exist; newly built elements live only in memory until a save.
            XDocument document;
            XElement root = null;
            string configPath = GetPath();
            if (File.Exists(configPath))
            {
                // DTDs are ignored and no resolver is given, so the file cannot pull in external
                // entities or documents while loading.
                using (XmlReader reader = XmlReader.Create(configPath,
                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    document = XDocument.Load(reader);
                }
                root = document.Root;
            }
            else
            {
                document = new XDocument();
            }

            // Covers both a missing file and a loaded document without a root element.
            if (root == null)
            {
                root = new XElement(RootElementName);
                document.Add(root);
            }

            // The existing root is used whatever its name; RootElementName only applies when a new
            // root is created.
            XElement section = root.Element(sectionName);
            if (section == null)
            {
                section = new XElement(sectionName);
                root.Add(section);
            }

            return section;
        }

        /// <summary>
        ///     The default directory where all settings for this provider should be stored.
        /// </summary>
        [NotNull]
        public static string Directory
        {
            get
            {
                // With no entry assembly, as in some hosted or test processes, the product name
                // falls back to the calling assembly's attribute.
                Assembly entryAsembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
                var product =
                    Attribute.GetCustomAttribute(
                        entryAsembly,
                        typeof (AssemblyProductAttribute), false) as AssemblyProductAttribute;
                // A missing AssemblyProductAttribute yields DefaultProduct, so unattributed
                // applications share one settings folder.
                string productName = product?.Product ?? DefaultProduct;
                // Layout is LocalApplicationData\suite\product; both parts pass through
                // ValidateFileName before being used as folder names.
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    PathTools.ValidateFileName(DefaultProductSuite),
                    PathTools.ValidateFileName(productName));
            }
        }

        /// <summary>
        ///     The default directory where all settings for this provider should be stored.
        /// </summary>
        [NotNull]
        public static string SharedDirectory
        {
            get
            {
                Assembly entryAsembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
                var product =
                    Attribute.GetCustomAttribute(
                        entryAsembly,
                        typeof (AssemblyProductAttribute), false) as AssemblyProductAttribute;
                string productName = product?.Product ?? DefaultProduct;
                // Same layout as Directory but under the roaming ApplicationData folder rather
                // than the local one.
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    PathTools.ValidateFileName(DefaultProductSuite),
                    PathTools.ValidateFileName(productName));
            }
        }

        public static bool PreventWebBrowserPlugInLoad { get; set; }

        public static event EventHandler WebApplicationIdentifierChanged;

        /// <summary>
        /// Gets or Sets the WebApplicationIdentifier.
        /// </summary>
        public static string WebApplicationIdentifier
        {
            get { return _webApplicationIdentifier; }
            set
            {
                _webApplicationIdentifier = value;
                // The handler is copied to a local first, so a subscriber removed on another
                // thread between the check and the call cannot cause a null reference.
                var handler = WebApplicationIdentifierChanged;
                // Raised on every assignment, including one that repeats the current value; the
                // sender is null because the property is static.
                handler?.Invoke(null, EventArgs.Empty);
            }
        }

        #region Private Methods

        /// <summary>
        ///     Gets the settings path.
        /// </summary>
        /// <returns>
        ///     Returns the path to which settings are stored for the current application context.
        /// </returns>
        [NotNull]
        private static string GetPath()
        {
            // Every section of every settings class in one application shares this single
            // user.config file.
            return Path.Combine(Directory, "user.config");
        }

        /// <summary>
        ///     Gets the application settings index from a context.
        /// </summary>
        /// <param name="context">
        ///     A <see cref="IDictionary" /> containing the context used for reading.
        /// </param>
        /// <returns>
        ///     The name of the settings location.
        /// </returns>
        private static string GetSectionName(IDictionary context)
        {
            // The section is GroupName, plus ".SettingsKey" when a key is present; for example
            // group "MainSettings" with key "A" gives "MainSettings.A".
            string group = (string) context["GroupName"];
            string key = (string) context["SettingsKey"];

            var section = group;

            if (!string.IsNullOrEmpty(key))
            {
                section = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", section, key);
            }

            // Encoding keeps group names that are not valid XML names usable as element names, and
            // reads and writes encode the same way so they match.
            return XmlConvert.EncodeLocalName(section);
        }

        /// <summary>
        ///     Indicates whether or not the specified setting property is applicable for user access only.
        /// </summary>
        /// <param name="setting">
        ///     The setting to test.
        /// </param>
        /// <returns>
        ///     Returns <c>true</c> if the setting is valid only for user setting access.
        ///     Throws a <see cref="ConfigurationErrorsException" /> if the setting is both
        ///     user and application scoped.
        ///     Returns <c>false</c> if the setting is an 'application' setting.
        /// </returns>
        /// <exception cref="ConfigurationErrorsException">
        ///     Thrown when the specified <paramref name="setting" />
        ///     is both user and application scoped, or if the settings is neither user
        ///     nor application.
        /// </exception>
        private static bool IsUserSetting(SettingsProperty setting)
        {
            bool scopeUser = setting.Attributes[typeof (UserScopedSettingAttribute)] is UserScopedSettingAttribute;
            bool scopeApp =
                setting.Attributes[typeof (ApplicationScopedSettingAttribute)] is ApplicationScopedSettingAttribute;

            if (scopeUser && scopeApp)
            {
                throw new ConfigurationErrorsException(
                    "A setting must not be both a user *AND* an application settings.");
            }
            if (!scopeUser && !scopeApp)
            {
                throw new ConfigurationErrorsException(
                    "A setting must not be either marked as a user *OR* as an application settings.");
            }
            return scopeUser;
        }

        /// <summary>
        ///     Converts a <paramref name="value" /> to its corresponding XML <see cref="XElement" />.
        /// </summary>
        /// <param name="value">
        ///     A text string which is either XML or plain text.
        /// </param>
        /// <returns>
        ///     Returns a new <see cref="XElement" /> representing the corresponding settings value.
        /// </returns>
        // ReSharper disable once SuggestBaseTypeForParameter
        private static XElement ToXml(SettingsPropertyValue value)
        {
            SettingsProperty property = value.Property;

            // Assumes the value is a type string.  If not, testing for a byte[] first
            // followed by obtaining the string value by using the serialization
            // converter is the only way to ensure the serialized value is
            // correctly returned.

            var serializedValue = value.SerializedValue as string;

            // Binary values come in as byte arrays and are stored as Base64 text.
            if (serializedValue == null && property.SerializeAs == SettingsSerializeAs.Binary)
            {
                var data = value.SerializedValue as byte[];
                if (data != null)
                {
                    serializedValue = Convert.ToBase64String(data);
                }
            }

            // A null value is written as an empty element, which reads back as the empty string,
            // not as the default.
            if (serializedValue == null)
            {
                serializedValue = string.Empty;
            }

            // Escaping turns characters such as < and & into entities, so the Parse below rebuilds
            // the original text and does not read it as markup.
            if (property.SerializeAs == SettingsSerializeAs.String)
            {
                // Encode strings to prevent wayward characters from interfering with
                // serialization put in place for the settings properties.

                serializedValue = new XText(serializedValue).ToString();
            }

            string propertyName = XmlConvert.EncodeLocalName(value.Property.Name);

            // An Xml value must be one well-formed element; text or several roots make
            // XElement.Parse throw.
            if (property.SerializeAs == SettingsSerializeAs.Xml)
            {
                // Parse XML as string because XElement cannot have text directly
                // within itself as a value.

                var node = serializedValue.Length != 0 ? XElement.Parse(serializedValue) : null;
                var element = new XElement(propertyName);
                element.Add(node);
                return element;
            }

            // Ends up as e.g. <Width>42</Width>; the name is already encoded so it is a valid
            // element name.
            return
                XElement.Parse(string.Format(
                    CultureInfo.InvariantCulture, "<{0}>{1}</{0}>", propertyName, serializedValue));
        }

        /// <summary>
        ///     Reads a serialized value from the specified section node.
        /// </summary>
        /// <param name="section">
        ///     The parenting section node.
        /// </param>
        /// <param name="property">
        ///     The property to be read.
        /// </param>
        /// <returns>
        ///     Returns a serialized object value corresponding to the passed-in <paramref name="property" />
        ///     parameter.  If no value is found the property's default value is returned.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This needs to be fixed.")]
        private static object ReadSerializedValue(XContainer section, SettingsProperty property)
        {
            if (section == null)
                return property.DefaultValue;

            // Must encode exactly as ToXml does, or a saved value would not be found again.
            string name = XmlConvert.EncodeLocalName(property.Name);
            XElement element = section.Element(name);

            // Xml values come back with their child markup; other values use the element text.
            if (element != null)
                return property.SerializeAs == SettingsSerializeAs.Xml
                    ? string.Concat(element.Nodes())
                    : element.Value;

            return property.DefaultValue;
        }

        /// <summary>
        ///     Writes a value to the parent section node.
        /// </summary>
        /// <param name="section">
        ///     The parent section node.
        /// </param>
        /// <param name="element">
        ///     The value to write.
        /// </param>
        private static void WriteValue([NotNull] XContainer section, XElement element)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));

            // At most one element per name is kept: a rewrite replaces the first match in place
            // instead of appending.
            XElement existing = section.Element(element.Name);

            if (existing == null)
            {
                section.Add(element);
                return;
            }

            existing.ReplaceWith(element);
        }

        #endregion
    }
}
