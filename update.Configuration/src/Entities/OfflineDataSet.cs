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
    [ConfigurationEntity("OfflineDataSet")]
    internal class OfflineDataSet : EntityBase
    {
        public OfflineDataSet()
        {
            TextGroupId = -1;
            TextId = -1;
        }

        public Int32 TableId { get; set; }

        public Int32 Hide { get; set; }

        public Int32 TextGroupId { get; set; }

        public Int32 TextId { get; set; }

        public IEntityCollection<OfflineDataSetFilter> Filters { get; set; }

        public IEntityCollection<OfflineDataSetLink> Links { get; set; }

        protected override string XmlElementName
        {
            get { return "OfflineDataSet"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "TableId":
                    if (reader.IsEmptyElement) { TableId = 0; reader.Read(); } else { TableId = reader.ReadElementContentAsInt(); }
                    break;

                case "Hide":
                    if (reader.IsEmptyElement) { Hide = 0; reader.Read(); } else { Hide = reader.ReadElementContentAsInt(); }
                    break;

                case "TextGroupId":
                    if (reader.IsEmptyElement) { TextGroupId = 0; reader.Read(); } else { TextGroupId = reader.ReadElementContentAsInt(); }
                    break;

                case "TextId":
                    if (reader.IsEmptyElement) { TextId = 0; reader.Read(); } else { TextId = reader.ReadElementContentAsInt(); }
                    break;

                case "OfflineDataSetFilterCollection":
                    if (Filters == null) Filters = EntityCollection.Create<OfflineDataSetFilter>();
                    EntityXmlTools.Read(reader, Filters);
                    break;

                case "OfflineDataSetLinkCollection":
                    if (Links == null) Links = EntityCollection.Create<OfflineDataSetLink>();
                    EntityXmlTools.Read(reader, Links);
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("TableId");
            writer.WriteValue(TableId);
            writer.WriteEndElement();

            writer.WriteStartElement("Hide");
            writer.WriteValue(Hide);
            writer.WriteEndElement();

            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(TextGroupId);
            writer.WriteEndElement();

            writer.WriteStartElement("TextId");
            writer.WriteValue(TextId);
            writer.WriteEndElement();

            EntityXmlTools.Write(writer, Filters);
            EntityXmlTools.Write(writer, Links);
        }

        protected override Object CreateClone() { return new OfflineDataSet(this); }

        protected OfflineDataSet(OfflineDataSet obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.TableId = obj.TableId;
            this.Hide = obj.Hide;
            this.TextGroupId = obj.TextGroupId;
            this.TextId = obj.TextId;
            if (obj.Filters != null) this.Filters = (IEntityCollection<OfflineDataSetFilter>)obj.Filters.Clone();
            if (obj.Links != null) this.Links = (IEntityCollection<OfflineDataSetLink>)obj.Links.Clone();
        }

    }

}
