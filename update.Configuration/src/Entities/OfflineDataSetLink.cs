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
    [ConfigurationEntity("OfflineDataSetLink")]
    internal class OfflineDataSetLink : EntityBase
    {
        public OfflineDataSetLink()
        {
            LinkId = -1;
        }

        public Int32 DataSetId { get; set; }

        public String DataSetName { get; set; }

        public Int32 LinkId { get; set; }

        public String FilterName { get; set; }

        protected override string XmlElementName
        {
            get { return "OfflineDataSetLink"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "DataSetId":
                    if (reader.IsEmptyElement) { DataSetId = 0; reader.Read(); } else { DataSetId = reader.ReadElementContentAsInt(); }
                    break;

                case "DataSetName":
                    if (reader.IsEmptyElement) { DataSetName = String.Empty; reader.Read(); } else { DataSetName = reader.ReadElementContentAsString(); }
                    break;

                case "LinkId":
                    if (reader.IsEmptyElement) { LinkId = 0; reader.Read(); } else { LinkId = reader.ReadElementContentAsInt(); }
                    break;

                case "FilterName":
                    if (reader.IsEmptyElement) { FilterName = String.Empty; reader.Read(); } else { FilterName = reader.ReadElementContentAsString(); }
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("DataSetId");
            writer.WriteValue(DataSetId);
            writer.WriteEndElement();

            if (DataSetName != null)
            {
                writer.WriteStartElement("DataSetName");
                writer.WriteValue(DataSetName);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("LinkId");
            writer.WriteValue(LinkId);
            writer.WriteEndElement();

            if (FilterName != null)
            {
                writer.WriteStartElement("FilterName");
                writer.WriteValue(FilterName);
                writer.WriteEndElement();
            }
        }

        protected override Object CreateClone() { return new OfflineDataSetLink(this); }

        protected OfflineDataSetLink(OfflineDataSetLink obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.DataSetId = obj.DataSetId;
            this.DataSetName = obj.DataSetName;
            this.LinkId = obj.LinkId;
            this.FilterName = obj.FilterName;
        }

    }

}
