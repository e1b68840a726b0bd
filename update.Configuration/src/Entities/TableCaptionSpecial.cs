using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database TableCaptionSpecial row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverageAttribute]
    [ConfigurationEntity("TableCaptionSpecial")]
    internal class TableCaptionSpecial : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the TableCaptionSpecial class.
        /// </summary>
        public TableCaptionSpecial()
        {
            FormatTextGroupId = -1;
            FormatTextId = -1;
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
        /// Gets or sets the FormatTextGroupId.
        /// </summary>
        public int FormatTextGroupId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the FormatTextId.
        /// </summary>
        public int FormatTextId
        {
            get; set;
        }

        #endregion Table Columns

        #region Referenced Entities

        /// <summary>
        /// Gets TableCaptionSpecialPosition entities referencing this TableCaptionSpecial entity.
        /// </summary>
        public IEntityCollection<TableCaptionSpecialPosition> Positions
        {
            get; set;
        }

        #endregion Referenced Entities

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the TableCaptionSpecial entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "TableCaptionSpecial"; }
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
                case "FormatTextGroupId":
                    if (reader.IsEmptyElement) { FormatTextGroupId = 0; reader.Read(); }
                    else FormatTextGroupId = reader.ReadElementContentAsInt();
                    break;
                case "FormatTextId":
                    if (reader.IsEmptyElement) { FormatTextId = 0; reader.Read(); }
                    else FormatTextId = reader.ReadElementContentAsInt();
                    break;
                case "TableCaptionSpecialPositionCollection":
                    if (Positions == null) Positions = EntityCollection.Create<TableCaptionSpecialPosition>();
                    EntityXmlTools.Read(reader, Positions);
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the TableCaptionSpecial properties as xml elements.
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
            writer.WriteStartElement("FormatTextGroupId");
            writer.WriteValue(FormatTextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("FormatTextId");
            writer.WriteValue(FormatTextId);
            writer.WriteEndElement();

            EntityXmlTools.Write(writer, Positions);
        }

        protected override object CreateClone()
        {
            return new TableCaptionSpecial(this);
        }

        protected TableCaptionSpecial(TableCaptionSpecial obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            TableCaptionId = obj.TableCaptionId;
            TableCaptionSpecialId = obj.TableCaptionSpecialId;
            FormatTextGroupId = obj.FormatTextGroupId;
            FormatTextId = obj.FormatTextId;

            if (obj.Positions != null) Positions = (IEntityCollection<TableCaptionSpecialPosition>)obj.Positions.Clone();
        }

        #endregion Xml serializing

    }
}
