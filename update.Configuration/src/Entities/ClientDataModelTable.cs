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
    [ConfigurationEntity("ClientDataModelTable")]
    internal class ClientDataModelTable : EntityBase
    {
        public ClientDataModelTable()
        {
        }

        public Int32 DataModelId { get; set; }

        public Int32 TableId { get; set; }

        public Int32 Flags { get; set; }

        public IEntityCollection<ClientDataModelField> Fields { get; set; }

        public IEntityCollection<ClientDataModelRelation> Relations { get; set; }

        protected override string XmlElementName
        {
            get { return "ClientDataModelTable"; }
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

                case "Flags":
                    if (reader.IsEmptyElement) { Flags = 0; reader.Read(); } else { Flags = reader.ReadElementContentAsInt(); }
                    break;

                case "ClientDataModelFieldCollection":
                    if (Fields == null) Fields = EntityCollection.Create<ClientDataModelField>();
                    EntityXmlTools.Read(reader, Fields);
                    break;

                case "ClientDataModelRelationCollection":
                    if (Relations == null) Relations = EntityCollection.Create<ClientDataModelRelation>();
                    EntityXmlTools.Read(reader, Relations);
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

            writer.WriteStartElement("Flags");
            writer.WriteValue(Flags);
            writer.WriteEndElement();

            EntityXmlTools.Write(writer, Fields);
            EntityXmlTools.Write(writer, Relations);
        }

        protected override Object CreateClone() { return new ClientDataModelTable(this); }

        protected ClientDataModelTable(ClientDataModelTable obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.DataModelId = obj.DataModelId;
            this.TableId = obj.TableId;
            this.Flags = obj.Flags;
            if (obj.Fields != null) this.Fields = (IEntityCollection<ClientDataModelField>)obj.Fields.Clone();
            if (obj.Relations != null) this.Relations = (IEntityCollection<ClientDataModelRelation>)obj.Relations.Clone();
        }

    }

}
