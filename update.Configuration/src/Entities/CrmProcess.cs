#pragma warning disable 1584,1711,1572,1581,1580
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Xml;
using update.Lib.Contracts;
using update.Lib;
namespace update.Configuration.Entities
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("CrmProcess")]
    [ExcludeFromCodeCoverage]
    internal class CrmProcess : EntityBase
    {
        public CrmProcessType ProcessType
        {
            get
            {
                if (this.IsProcess)
                {
                    return CrmProcessType.Process;
                }
                else if (this.IsRole)
                {
                    return CrmProcessType.Role;
                }
                else
                {
                    return CrmProcessType.None;
                }
            }
        }
        public bool IsRole
        {
            get
            {
                return this.Type_ == 0 || this.Type_ == 2 || this.Type_ == 4 || this.Type_ == 6;
            }
        }
        public bool IsProcess
        {
            get
            {
                return this.Type_ == 1 || this.Type_ == 3 || this.Type_ == 5 || this.Type_ == 7;
            }
        }
        public bool IsGroup
        {
            get
            {
                return this.Type_ == 4 || this.Type_ == 5 || this.Type_ == 6 || this.Type_ == 7;
            }
        }
        public bool IsVirtual
        {
            get
            {
                return this.Type_ >= 4;
            }
        }
        public CrmProcess()
        {
        }
        public int Type_
        {
            get;
            set;
        }
        public string DisplayName
        {
            get;
            set;
        }
        public string ExtraInfo
        {
            get;
            set;
        }
        public IEntityCollection<CrmProcessLink> Children
        {
            get;
            set;
        }
        protected override string XmlElementName
        {
            get
            {
                return "CrmProcess";
            }
        }
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch(reader.Name)
            {
            case "Type_":
                if(reader.IsEmptyElement)
                {
                    this.Type_ = 0;
                    reader.Read();
                    break;
                }
                this.Type_ = reader.ReadElementContentAsInt();;
                break;
            case "DisplayName":
                if(reader.IsEmptyElement)
                {
                    this.DisplayName = string.Empty;
                    reader.Read();
                    break;
                }
                this.DisplayName = reader.ReadElementContentAsString();
                break;
            case "ExtraInfo":
                if(reader.IsEmptyElement)
                {
                    this.ExtraInfo = string.Empty;
                    reader.Read();
                    break;
                }
                this.ExtraInfo = reader.ReadElementContentAsString();
                break;
            case "CrmProcessLinkCollection":
                if((this.Children == null))
                {
                    this.Children = EntityCollection.Create<CrmProcessLink>();
                }
                EntityXmlTools.Read<CrmProcessLink>(reader, this.Children);
                break;
            default:
                base.ReadXmlElement(reader);
                break;
            }
        }
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("Type_");
            writer.WriteValue(this.Type_);
            writer.WriteEndElement();
            if((this.DisplayName != null))
            {
                writer.WriteStartElement("DisplayName");
                writer.WriteValue(this.DisplayName);
                writer.WriteEndElement();
            }
            if((this.ExtraInfo != null))
            {
                writer.WriteStartElement("ExtraInfo");
                writer.WriteValue(this.ExtraInfo);
                writer.WriteEndElement();
            }
            EntityXmlTools.Write<CrmProcessLink>(writer, this.Children);
        }
        protected override object CreateClone()
        {
            return new CrmProcess(this);
        }
        protected CrmProcess(CrmProcess obj) : 
                base(obj)
        {
            if((obj == null))
            {
                throw new System.ArgumentNullException("obj");
            }
            this.Type_ = obj.Type_;
            this.DisplayName = obj.DisplayName;
            this.ExtraInfo = obj.ExtraInfo;
            if((obj.Children != null))
            {
                this.Children = ((IEntityCollection<CrmProcessLink>)(obj.Children.Clone()));
            }
        }
    }
}
#pragma warning restore 1584,1711,1572,1581,1580
