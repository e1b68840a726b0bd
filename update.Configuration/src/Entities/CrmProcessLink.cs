#pragma warning disable 1584,1711,1572,1581,1580
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Xml;
using update.Lib.Contracts;
using update.Lib;
namespace update.Configuration.Entities
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("CrmProcessLink")]
    [ExcludeFromCodeCoverage]
    internal class CrmProcessLink : EntityBase
    {
        public bool IsReadOnly
        {
            get
            {
                return ((this.Flags & 1) != 0);
            }
        }
        public CrmProcessLink()
        {
        }
        public int ProcessId
        {
            get;
            set;
        }
        public int LinkedProcessId
        {
            get;
            set;
        }
        public int Flags
        {
            get;
            set;
        }
        public int Order
        {
            get;
            set;
        }
        protected override string XmlElementName
        {
            get
            {
                return "CrmProcessLink";
            }
        }
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch(reader.Name)
            {
            case "ProcessId":
                if(reader.IsEmptyElement)
                {
                    this.ProcessId = 0;
                    reader.Read();
                    break;
                }
                this.ProcessId = reader.ReadElementContentAsInt();;
                break;
            case "LinkedProcessId":
                if(reader.IsEmptyElement)
                {
                    this.LinkedProcessId = 0;
                    reader.Read();
                    break;
                }
                this.LinkedProcessId = reader.ReadElementContentAsInt();;
                break;
            case "Flags":
                if(reader.IsEmptyElement)
                {
                    this.Flags = 0;
                    reader.Read();
                    break;
                }
                this.Flags = reader.ReadElementContentAsInt();;
                break;
            case "Order":
                if(reader.IsEmptyElement)
                {
                    this.Order = 0;
                    reader.Read();
                    break;
                }
                this.Order = reader.ReadElementContentAsInt();;
                break;
            default:
                base.ReadXmlElement(reader);
                break;
            }
        }
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("ProcessId");
            writer.WriteValue(this.ProcessId);
            writer.WriteEndElement();
            writer.WriteStartElement("LinkedProcessId");
            writer.WriteValue(this.LinkedProcessId);
            writer.WriteEndElement();
            writer.WriteStartElement("Flags");
            writer.WriteValue(this.Flags);
            writer.WriteEndElement();
            writer.WriteStartElement("Order");
            writer.WriteValue(this.Order);
            writer.WriteEndElement();
        }
        protected override object CreateClone()
        {
            return new CrmProcessLink(this);
        }
        protected CrmProcessLink(CrmProcessLink obj) : 
                base(obj)
        {
            if((obj == null))
            {
                throw new System.ArgumentNullException("obj");
            }
            this.ProcessId = obj.ProcessId;
            this.LinkedProcessId = obj.LinkedProcessId;
            this.Flags = obj.Flags;
            this.Order = obj.Order;
        }
    }
}
#pragma warning restore 1584,1711,1572,1581,1580
