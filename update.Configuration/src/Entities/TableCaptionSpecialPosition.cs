using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database TableCaptionSpecialPosition row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverageAttribute]
    [ConfigurationEntity("TableCaptionSpecialPosition")]
    internal class TableCaptionSpecialPosition : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the TableCaptionSpecialPosition class.
        /// </summary>
        public TableCaptionSpecialPosition()
        {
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
        /// Gets or sets the TableCaptionSpecialId.
        /// </summary>
        public int TableCaptionSpecialId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Position.
        /// </summary>
        public int Position
        {
            get; set;
        }

        #endregion Table Columns

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the TableCaptionSpecialPosition entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "TableCaptionSpecialPosition"; }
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
                case "TableCaptionSpecialId":
                    if (reader.IsEmptyElement) { TableCaptionSpecialId = 0; reader.Read(); }
                    else TableCaptionSpecialId = reader.ReadElementContentAsInt();
                    break;
                case "Position":
                    if (reader.IsEmptyElement) { Position = 0; reader.Read(); }
                    else Position = reader.ReadElementContentAsInt();
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the TableCaptionSpecialPosition properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("TableCaptionId");
            writer.WriteValue(TableCaptionId);
            writer.WriteEndElement();
            writer.WriteStartElement("TableCaptionSpecialId");
            writer.WriteValue(TableCaptionSpecialId);
            writer.WriteEndElement();
            writer.WriteStartElement("Position");
            writer.WriteValue(Position);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new TableCaptionSpecialPosition(this);
        }

        protected TableCaptionSpecialPosition(TableCaptionSpecialPosition obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            TableCaptionId = obj.TableCaptionId;
            TableCaptionSpecialId = obj.TableCaptionSpecialId;
            Position = obj.Position;
        }

        #endregion Xml serializing

    }
}
