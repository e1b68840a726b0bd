#region Usings

using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;

#endregion

namespace update.Lib.Settings
{
    /// <summary>
    /// Provides an <see cref="ISettingsProvider"/> which reads settings
    /// from a root XML node.
    /// </summary>
    public class XmlNodeSettingsProvider : ISettingsProvider
    {
        #region Constants and Fields

        /// <summary>
        /// The unique name for this settings provider.
        /// </summary>
        private readonly string _schema;

        /// <summary>
        /// The root settings node used for this settings provider.
        /// </summary>
        private readonly XmlNode _nodeRoot;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Instantiates a new instance of this provider with the specified
        /// settings root.
        /// </summary>
        /// <param name="schema">The unique provider schema name.</param>
        /// <param name="nodeRoot">The root settings node.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Note: this parameter has been checked and we are expecting the exception. Remove this note if you can enable this module and still maintain proper compilation and analysis of this assembly.")]
        public XmlNodeSettingsProvider([NotNull] string schema, [NotNull] XmlNode nodeRoot)
        {
            if (schema == null) throw new ArgumentNullException(nameof(schema));
            if (nodeRoot == null) throw new ArgumentNullException(nameof(nodeRoot));

            _schema = schema;
            _nodeRoot = nodeRoot;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the unique schema name of this settings provider.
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
        /// <param name="type">The object type (i.e. string).</param>
        /// <returns>
        /// Returns an object corresponding to the requested object type if possible - otherwise null.
        /// </returns>
        public object GetValueAs(IServiceLocator services, string path, Type type)
        {
            // A path with no section reads straight from the root node.
            string section = SettingsPath.GetSection(path);
            string name = SettingsPath.GetName(path);

            XmlElement sectionNode;
            if (section == null)
            {
                sectionNode = _nodeRoot as XmlElement;
            }
            else
            {
                // The section is evaluated as XPath relative to the root; a match that is not an
                // element counts as missing.
                sectionNode = _nodeRoot.SelectSingleNode(section) as XmlElement;
            }

            return sectionNode == null ? null : GetValue(sectionNode, name, type);
        }

        /// <summary>
        /// Attempts to extract a value from a <paramref name="sectionNode"/> using <paramref name="name"/>.
        /// </summary>
        /// <param name="sectionNode">The section node.</param>
        /// <param name="name">The name of the setting.</param>
        /// <param name="type">The value type.</param>
        /// <returns>
        /// Returns a value representing the specified <paramref name="name"/> as the
        /// desired <paramref name="type"/>.  If a value is not found then null is returned.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Call is made from a method which already validated the parameter. This message can be ignored if the message container can be checked.")]
        public static object GetValue(XmlElement sectionNode, string name, Type type)
        {
            // A child node is preferred; an attribute of the same name is read only when no child
            // matches.
            XmlNode node = sectionNode.SelectSingleNode(name);
            if (node != null)
            {
                return node.GetAs(type);
            }

            XmlAttribute attr = sectionNode.GetAttributeNode(name);
            if (attr != null)
            {
                return attr.GetAs(type);
            }

            return null;
        }

        #endregion
    }
}
