using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database TableCaption row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("TableCaption")]
    internal class TableCaption : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the TableCaption class.
        /// </summary>
        public TableCaption()
        {
            TableId = -1;
            PrefixTextGroupId = -1;
            PrefixTextId = -1;
            FormatTextGroupId = -1;
            FormatTextId = -1;
        }

        #endregion Initialization

        #region Properties

        #region Table Columns

        /// <summary>
        /// Gets or sets the TableId.
        /// </summary>
        public int TableId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the PrefixTextGroupId.
        /// </summary>
        public int PrefixTextGroupId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the PrefixTextId.
        /// </summary>
        public int PrefixTextId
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

        /// <summary>
        /// Gets or sets the ImageName.
        /// </summary>
        public string ImageName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description
        {
            get; set;
        }

        #endregion Table Columns

        #region Referenced Entities

        /// <summary>
        /// Gets TableCaptionField entities referencing this TableCaption entity.
        /// </summary>
        public IEntityCollection<TableCaptionField> Fields
        {
            get; set;
        }

        /// <summary>
        /// Gets TableCaptionSpecial entities referencing this TableCaption entity.
        /// </summary>
        public IEntityCollection<TableCaptionSpecial> Specials
        {
            get; set;
        }

        #endregion Referenced Entities

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the TableCaption entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "TableCaption"; }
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
                case "TableId":
                    if (reader.IsEmptyElement) { TableId = 0; reader.Read(); }
                    else TableId = reader.ReadElementContentAsInt();
                    break;
                case "PrefixTextGroupId":
                    if (reader.IsEmptyElement) { PrefixTextGroupId = 0; reader.Read(); }
                    else PrefixTextGroupId = reader.ReadElementContentAsInt();
                    break;
                case "PrefixTextId":
                    if (reader.IsEmptyElement) { PrefixTextId = 0; reader.Read(); }
                    else PrefixTextId = reader.ReadElementContentAsInt();
                    break;
                case "FormatTextGroupId":
                    if (reader.IsEmptyElement) { FormatTextGroupId = 0; reader.Read(); }
                    else FormatTextGroupId = reader.ReadElementContentAsInt();
                    break;
                case "FormatTextId":
                    if (reader.IsEmptyElement) { FormatTextId = 0; reader.Read(); }
                    else FormatTextId = reader.ReadElementContentAsInt();
                    break;
                case "ImageName":
                    if (reader.IsEmptyElement) { ImageName = string.Empty; reader.Read(); }
                    else ImageName = reader.ReadElementContentAsString();
                    break;
                case "Description":
                    if (reader.IsEmptyElement) { Description = string.Empty; reader.Read(); }
                    else Description = reader.ReadElementContentAsString();
                    break;
                case "TableCaptionFieldCollection":
                    if (Fields == null) Fields = EntityCollection.Create<TableCaptionField>();
                    EntityXmlTools.Read(reader, Fields);
                    break;
                case "TableCaptionSpecialCollection":
                    if (Specials == null) Specials = EntityCollection.Create<TableCaptionSpecial>();
                    EntityXmlTools.Read(reader, Specials);
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the TableCaption properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("TableId");
            writer.WriteValue(TableId);
            writer.WriteEndElement();
            writer.WriteStartElement("PrefixTextGroupId");
            writer.WriteValue(PrefixTextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("PrefixTextId");
            writer.WriteValue(PrefixTextId);
            writer.WriteEndElement();
            writer.WriteStartElement("FormatTextGroupId");
            writer.WriteValue(FormatTextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("FormatTextId");
            writer.WriteValue(FormatTextId);
            writer.WriteEndElement();
            if (ImageName != null) { writer.WriteStartElement("ImageName"); writer.WriteValue(ImageName); writer.WriteEndElement(); }
            if (Description != null) { writer.WriteStartElement("Description"); writer.WriteValue(Description); writer.WriteEndElement(); }

            EntityXmlTools.Write(writer, Fields);
            EntityXmlTools.Write(writer, Specials);
        }

        protected override object CreateClone()
        {
            return new TableCaption(this);
        }

        protected TableCaption(TableCaption obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            TableId = obj.TableId;
            PrefixTextGroupId = obj.PrefixTextGroupId;
            PrefixTextId = obj.PrefixTextId;
            FormatTextGroupId = obj.FormatTextGroupId;
            FormatTextId = obj.FormatTextId;
            ImageName = obj.ImageName;
            Description = obj.Description;

            if (obj.Fields != null) Fields = (IEntityCollection<TableCaptionField>)obj.Fields.Clone();
            if (obj.Specials != null) Specials = (IEntityCollection<TableCaptionSpecial>)obj.Specials.Clone();
        }

        #endregion Xml serializing

    }
}
