using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database WebConfigLayout row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("WebConfigLayout")]
    internal class WebConfigLayout : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the WebConfigLayout class.
        /// </summary>
        public WebConfigLayout()
        {
        }

        #endregion Initialization

        #region Properties

        #region Referenced Entities

        /// <summary>
        /// Gets WebConfigTab entities referencing this WebConfigLayout entity.
        /// </summary>
        public IEntityCollection<WebConfigTab> Tabs
        {
            get; set;
        }

        #endregion Referenced Entities

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the WebConfigLayout entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "WebConfigLayout"; }
        }

        #endregion Constants

        #region Xml serializing

        /// <summary>
        /// Invoked when child xml element is detected.
        /// </summary>
        /// <param name="reader">Xml reader positioned at the enclosed xml element.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "WebConfigTabCollection":
                    if (Tabs == null) Tabs = EntityCollection.Create<WebConfigTab>();
                    EntityXmlTools.Read(reader, Tabs);
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the WebConfigLayout properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            EntityXmlTools.Write(writer, Tabs);
        }

        protected override object CreateClone()
        {
            return new WebConfigLayout(this);
        }

        protected WebConfigLayout(WebConfigLayout obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            if (obj.Tabs != null) Tabs = (IEntityCollection<WebConfigTab>)obj.Tabs.Clone();
        }

        #endregion Xml serializing
    }
}
