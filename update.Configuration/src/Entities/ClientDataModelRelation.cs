using System;
using System.Xml;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using update.Lib;
using update.Configuration;

namespace update.Configuration.Entities
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("ClientDataModelRelation")]
    internal class ClientDataModelRelation : EntityBase
    {
        public ClientDataModelRelation()
        {
        }

        public Int32 DataModelId { get; set; }

        public Int32 TableId { get; set; }

        public Int32 RelatedTableId { get; set; }

        public Int32 LinkId { get; set; }

        protected override string XmlElementName
        {
            get { return "ClientDataModelRelation"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "DataModelId":
                    if (reader.IsEmptyElement) { DataModelId = 0; reader.Read(); } else { DataModelId = reader.ReadElementContentAsInt(); }
                    break;

                case "TableId":
                    if (reader.IsEmptyElement) { TableId = 0; reader.Read(); } else { TableId = reader.ReadElementContentAsInt(); }
                    break;

                case "RelatedTableId":
                    if (reader.IsEmptyElement) { RelatedTableId = 0; reader.Read(); } else { RelatedTableId = reader.ReadElementContentAsInt(); }
                    break;

                case "LinkId":
                    if (reader.IsEmptyElement) { LinkId = 0; reader.Read(); } else { LinkId = reader.ReadElementContentAsInt(); }
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("DataModelId");
            writer.WriteValue(DataModelId);
            writer.WriteEndElement();

            writer.WriteStartElement("TableId");
            writer.WriteValue(TableId);
            writer.WriteEndElement();

            writer.WriteStartElement("RelatedTableId");
            writer.WriteValue(RelatedTableId);
            writer.WriteEndElement();

            writer.WriteStartElement("LinkId");
            writer.WriteValue(LinkId);
            writer.WriteEndElement();
        }

        protected override Object CreateClone() { return new ClientDataModelRelation(this); }

        protected ClientDataModelRelation(ClientDataModelRelation obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.DataModelId = obj.DataModelId;
            this.TableId = obj.TableId;
            this.RelatedTableId = obj.RelatedTableId;
            this.LinkId = obj.LinkId;
        }

    }

}
