using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database Vertical row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("Vertical")]
    internal class Vertical : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the Vertical class.
        /// </summary>
        public Vertical()
        {
        }

        #endregion Initialization

        #region Properties

        #region Table Columns

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Disabled.
        /// </summary>
        public int Disabled
        {
            get; set;
        }

        #endregion Table Columns

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the Vertical entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "Vertical"; }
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
                case "Description":
                    if (reader.IsEmptyElement) { Description = string.Empty; reader.Read(); }
                    else Description = reader.ReadElementContentAsString();
                    break;
                case "Disabled":
                    if (reader.IsEmptyElement) { Disabled = 0; reader.Read(); }
                    else Disabled = reader.ReadElementContentAsInt();
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the Vertical properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            if (Description != null) { writer.WriteStartElement("Description"); writer.WriteValue(Description); writer.WriteEndElement(); }
            writer.WriteStartElement("Disabled");
            writer.WriteValue(Disabled);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new Vertical(this);
        }

        protected Vertical(Vertical obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            Description = obj.Description;
            Disabled = obj.Disabled;
        }

        #endregion Xml serializing

    }
}
