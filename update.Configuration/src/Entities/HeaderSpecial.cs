#pragma warning disable 1584,1711,1572,1581,1580
using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Xml;
using update.Lib.Contracts;
using update.Lib;
namespace update.Configuration.Entities
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("HeaderSpecial")]
    [ExcludeFromCodeCoverage]
    internal class HeaderSpecial : EntityBase
    {
        public Header Header
        {
            get;
            set;
        }
        public HeaderSpecial()
        {
        }
        public int HeaderId
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        protected override string XmlElementName
        {
            get
            {
                return "HeaderSpecial";
            }
        }
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch(reader.Name)
            {
            case "HeaderId":
                if(reader.IsEmptyElement)
                {
                    this.HeaderId = 0;
                    reader.Read();
                    break;
                }
                this.HeaderId = reader.ReadElementContentAsInt();;
                break;
            case "Description":
                if(reader.IsEmptyElement)
                {
                    this.Description = string.Empty;
                    reader.Read();
                    break;
                }
                this.Description = reader.ReadElementContentAsString();
                break;
            default:
                base.ReadXmlElement(reader);
                break;
            }
        }
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("HeaderId");
            writer.WriteValue(this.HeaderId);
            writer.WriteEndElement();
            if((this.Description != null))
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(this.Description);
                writer.WriteEndElement();
            }
        }
        protected override object CreateClone()
        {
            return new HeaderSpecial(this);
        }
        protected HeaderSpecial(HeaderSpecial obj) : 
                base(obj)
        {
            if((obj == null))
            {
                throw new System.ArgumentNullException("obj");
            }
            this.HeaderId = obj.HeaderId;
            this.Description = obj.Description;
        }
    }
}
#pragma warning restore 1584,1711,1572,1581,1580
