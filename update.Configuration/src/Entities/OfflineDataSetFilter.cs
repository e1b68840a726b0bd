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
    [ConfigurationEntity("OfflineDataSetFilter")]
    internal class OfflineDataSetFilter : EntityBase
    {
        public OfflineDataSetFilter()
        {
        }

        public Int32 DataSetId { get; set; }

        public String FilterType { get; set; }

        public String FilterName { get; set; }

        public Int32 Deep { get; set; }

        protected override string XmlElementName
        {
            get { return "OfflineDataSetFilter"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "DataSetId":
                    if (reader.IsEmptyElement) { DataSetId = 0; reader.Read(); } else { DataSetId = reader.ReadElementContentAsInt(); }
                    break;

                case "FilterType":
                    if (reader.IsEmptyElement) { FilterType = String.Empty; reader.Read(); } else { FilterType = reader.ReadElementContentAsString(); }
                    break;

                case "FilterName":
                    if (reader.IsEmptyElement) { FilterName = String.Empty; reader.Read(); } else { FilterName = reader.ReadElementContentAsString(); }
                    break;

                case "Deep":
                    if (reader.IsEmptyElement) { Deep = 0; reader.Read(); } else { Deep = reader.ReadElementContentAsInt(); }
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

            if (FilterType != null)
            {
                writer.WriteStartElement("FilterType");
                writer.WriteValue(FilterType);
                writer.WriteEndElement();
            }

            if (FilterName != null)
            {
                writer.WriteStartElement("FilterName");
                writer.WriteValue(FilterName);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Deep");
            writer.WriteValue(Deep);
            writer.WriteEndElement();
        }

        protected override Object CreateClone() { return new OfflineDataSetFilter(this); }

        protected OfflineDataSetFilter(OfflineDataSetFilter obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.DataSetId = obj.DataSetId;
            this.FilterType = obj.FilterType;
            this.FilterName = obj.FilterName;
            this.Deep = obj.Deep;
        }

    }

}
