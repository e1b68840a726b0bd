using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database TableCaptionField row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverageAttribute]
    [ConfigurationEntity("TableCaptionField")]
    internal class TableCaptionField : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the TableCaptionField class.
        /// </summary>
        public TableCaptionField()
        {
            TableId = -1;
            LinkId = -1;
        }

        #endregion Initialization

        #region Properties

        #region Table Columns

        /// <summary>
        /// Gets or sets the TableCaptionId.
        /// </summary>
        public int TableCaptionId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the TableCaptionFieldId.
        /// </summary>
        public int TableCaptionFieldId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the FieldId.
        /// </summary>
        public int FieldId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the TableId.
        /// </summary>
        public int TableId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the LinkId.
        /// </summary>
        public int LinkId
        {
            get; set;
        }

        #endregion Table Columns

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the TableCaptionField entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "TableCaptionField"; }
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
                case "TableCaptionId":
                    if (reader.IsEmptyElement) { TableCaptionId = 0; reader.Read(); }
                    else TableCaptionId = reader.ReadElementContentAsInt();
                    break;
                case "TableCaptionFieldId":
                    if (reader.IsEmptyElement) { TableCaptionFieldId = 0; reader.Read(); }
                    else TableCaptionFieldId = reader.ReadElementContentAsInt();
                    break;
                case "FieldId":
                    if (reader.IsEmptyElement) { FieldId = 0; reader.Read(); }
                    else FieldId = reader.ReadElementContentAsInt();
                    break;
                case "TableId":
                    if (reader.IsEmptyElement) { TableId = 0; reader.Read(); }
                    else TableId = reader.ReadElementContentAsInt();
                    break;
                case "LinkId":
                    if (reader.IsEmptyElement) { LinkId = 0; reader.Read(); }
                    else LinkId = reader.ReadElementContentAsInt();
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the TableCaptionField properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("TableCaptionId");
            writer.WriteValue(TableCaptionId);
            writer.WriteEndElement();
            writer.WriteStartElement("TableCaptionFieldId");
            writer.WriteValue(TableCaptionFieldId);
            writer.WriteEndElement();
            writer.WriteStartElement("FieldId");
            writer.WriteValue(FieldId);
            writer.WriteEndElement();
            writer.WriteStartElement("TableId");
            writer.WriteValue(TableId);
            writer.WriteEndElement();
            writer.WriteStartElement("LinkId");
            writer.WriteValue(LinkId);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new TableCaptionField(this);
        }

        protected TableCaptionField(TableCaptionField obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            TableCaptionId = obj.TableCaptionId;
            TableCaptionFieldId = obj.TableCaptionFieldId;
            FieldId = obj.FieldId;
            TableId = obj.TableId;
            LinkId = obj.LinkId;
        }

        #endregion Xml serializing

    }
}
