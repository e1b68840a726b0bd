#region Usings

using System.Xml;
using update.Lib.Contracts.Settings;

#endregion

namespace update.Lib.Settings
{
    /// <summary>
    /// Provides xml node settings for a single settings source.
    /// </summary>
    public class XmlSettings : IXmlSettings
    {
        #region Constructors and Destructors

        /// <summary>
        /// Instantiates a new instance of this object using the specified <paramref name="node"/>
        /// as the settings reference node.
        /// </summary>
        /// <param name="node">The settings node.</param>
        /// <param name="location">The location where the settings were loaded from.</param>
        public XmlSettings(XmlNode node, string location)
        {
            // Neither argument is checked, so both may be null.
            XmlRootNode = node;
            Location = location;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the XML root settings node.
        /// </summary>
        public XmlNode XmlRootNode { get; private set; }

        /// <summary>
        /// Gets the location from which these settings were loaded.
        /// </summary>
        public string Location { get; private set; }

        #endregion
    }
}
