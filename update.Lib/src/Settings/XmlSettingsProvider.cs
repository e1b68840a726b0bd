#region Usings

using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

#endregion

namespace update.Lib.Settings
{
    /// <summary>
    /// Provides an <see cref="ISettingsProvider"/> which reads settings
    /// from the sections of an <see cref="IXmlSettingsProvider"/>.
    /// </summary>
    public class XmlSettingsProvider : ISettingsProvider
    {
        #region Constants and Fields

        /// <summary>
        /// The unique name of this settings provider.
        /// </summary>
        private readonly string _schema;

        /// <summary>
        /// Sections are looked up through this on every read, so changes in its content are seen
        /// without rebuilding this provider.
        /// </summary>
        private readonly IXmlSettingsProvider _xmlProvider;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the root configuration section.  This value is the
        /// name of a configuration section that is the root of all settings
        /// paths.
        /// </summary>
        /// <remarks>
        /// If this value is not set a root section named 'Root' is assumed.
        /// </remarks>
        public string RootSection { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Instantiates a new instance of this object using the specified
        /// schema, section, and config settings.
        /// </summary>
        /// <param name="schema">The configuration schema.</param>
        /// <param name="xmlProvider">The xml settings provider.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Note: this parameter has been checked and we are expecting the exception. Remove this note if you can enable this module and still maintain proper compilation and analysis of this assembly.")]
        public XmlSettingsProvider([NotNull] string schema, [NotNull] IXmlSettingsProvider xmlProvider)
        {
            if (schema == null) throw new ArgumentNullException(nameof(schema));
            if (xmlProvider == null) throw new ArgumentNullException(nameof(xmlProvider));

            _schema = schema;
            _xmlProvider = xmlProvider;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the unique name for this schema.
        /// </summary>
        public string Schema
        {
            get { return _schema; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Attempts to convert settings from the provider for the specified
        /// <paramref name="type"/> and settings <paramref name="path"/>.
        /// </summary>
        /// <param name="services">The services chain.</param>
        /// <param name="path">The settings path.</param>
        /// <param name="type">The object type</param>
        /// <returns>
        /// Returns an object corresponding to the requested object type if possible - otherwise null.
        /// </returns>
        public object GetValueAs(IServiceLocator services, string path, Type type)
        {
            string section = SettingsPath.GetSection(path);
            string name = SettingsPath.GetName(path);

            XmlElement sectionNode;
            if (section == null)
            {
                // With no section in the path, the root section name is used, falling back to
                // "Root" while RootSection is null.
                sectionNode = _xmlProvider.GetSection(RootSection ?? "Root") as XmlElement;
            }
            else
            {
                sectionNode = _xmlProvider.GetSection(section) as XmlElement;
            }

            // A missing section, or one that is not an element, yields null so the manager can try
            // the next provider.
            return sectionNode == null ? null : XmlNodeSettingsProvider.GetValue(sectionNode, name, type);
        }

        #endregion
    }
}
