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
    [ConfigurationEntity("Setting")]
    internal class Setting : EntityBase
    {
        public Setting()
        {
            IntValue = Int32.MinValue;
        }

        public Int32 IntValue { get; set; }

        public String StringValue { get; set; }

        protected override string XmlElementName
        {
            get { return "Setting"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "IntValue":
                    if (reader.IsEmptyElement) { IntValue = 0; reader.Read(); } else { IntValue = reader.ReadElementContentAsInt(); }
                    break;

                case "StringValue":
                    if (reader.IsEmptyElement) { StringValue = String.Empty; reader.Read(); } else { StringValue = reader.ReadElementContentAsString(); }
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("IntValue");
            writer.WriteValue(IntValue);
            writer.WriteEndElement();

            if (StringValue != null)
            {
                writer.WriteStartElement("StringValue");
                writer.WriteValue(StringValue);
                writer.WriteEndElement();
            }
        }

        protected override Object CreateClone() { return new Setting(this); }

        protected Setting(Setting obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.IntValue = obj.IntValue;
            this.StringValue = obj.StringValue;
        }

    }

}
