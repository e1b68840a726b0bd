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
    [ConfigurationEntity("ClientDataModel")]
    internal class ClientDataModel : EntityBase
    {
        public ClientDataModel()
        {
        }

        public DateTime LastUpdate { get; set; }

        public Int32 ExtendsParent { get; set; }

        public IEntityCollection<ClientDataModelTable> Tables { get; set; }

        protected override string XmlElementName
        {
            get { return "ClientDataModel"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "LastUpdate":
                    if (reader.IsEmptyElement) { LastUpdate = DateTime.MinValue; reader.Read(); } else { LastUpdate = reader.ReadElementContentAsDateTime(); }
                    break;

                case "ExtendsParent":
                    if (reader.IsEmptyElement) { ExtendsParent = 0; reader.Read(); } else { ExtendsParent = reader.ReadElementContentAsInt(); }
                    break;

                case "ClientDataModelTableCollection":
                    if (Tables == null) Tables = EntityCollection.Create<ClientDataModelTable>();
                    EntityXmlTools.Read(reader, Tables);
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("LastUpdate");
            writer.WriteValue(LastUpdate);
            writer.WriteEndElement();

            writer.WriteStartElement("ExtendsParent");
            writer.WriteValue(ExtendsParent);
            writer.WriteEndElement();

            EntityXmlTools.Write(writer, Tables);
        }

        protected override Object CreateClone() { return new ClientDataModel(this); }

        protected ClientDataModel(ClientDataModel obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.LastUpdate = obj.LastUpdate;
            this.ExtendsParent = obj.ExtendsParent;
            if (obj.Tables != null) this.Tables = (IEntityCollection<ClientDataModelTable>)obj.Tables.Clone();
        }

    }

}
