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
    [ConfigurationEntity("ClientDataModelField")]
    internal class ClientDataModelField : EntityBase
    {
        public ClientDataModelField()
        {
        }

        public Int32 DataModelId { get; set; }

        public Int32 TableId { get; set; }

        public Int32 FieldId { get; set; }

        protected override string XmlElementName
        {
            get { return "ClientDataModelField"; }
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

                case "FieldId":
                    if (reader.IsEmptyElement) { FieldId = 0; reader.Read(); } else { FieldId = reader.ReadElementContentAsInt(); }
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

            writer.WriteStartElement("FieldId");
            writer.WriteValue(FieldId);
            writer.WriteEndElement();
        }

        protected override Object CreateClone() { return new ClientDataModelField(this); }

        protected ClientDataModelField(ClientDataModelField obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.DataModelId = obj.DataModelId;
            this.TableId = obj.TableId;
            this.FieldId = obj.FieldId;
        }

    }

}
