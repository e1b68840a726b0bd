#pragma warning disable 1584,1711,1572,1581,1580
using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Xml;
using update.Lib.Contracts;
using update.Lib;
using update.Configuration.Caches;
namespace update.Configuration.Entities
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("Language")]
    [ExcludeFromCodeCoverage]
    internal class Language : EntityBase
    {
        public LanguageUid CrmLanguage
        {
            get;
            set;
        }
        public Language()
        {
        }
        public int ExportToFile
        {
            get;
            set;
        }
        public int CrmLanguageId
        {
            get;
            set;
        }
        public int CrmLanguageNo
        {
            get;
            set;
        }
        public string ParentName
        {
            get;
            set;
        }
        protected override string XmlElementName
        {
            get
            {
                return "Language";
            }
        }
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch(reader.Name)
            {
            case "ExportToFile":
                if(reader.IsEmptyElement)
                {
                    this.ExportToFile = 0;
                    reader.Read();
                    break;
                }
                this.ExportToFile = reader.ReadElementContentAsInt();;
                break;
            case "CrmLanguageId":
                if(reader.IsEmptyElement)
                {
                    this.CrmLanguageId = 0;
                    reader.Read();
                    break;
                }
                this.CrmLanguageId = reader.ReadElementContentAsInt();;
                break;
            case "CrmLanguageNo":
                if(reader.IsEmptyElement)
                {
                    this.CrmLanguageNo = 0;
                    reader.Read();
                    break;
                }
                this.CrmLanguageNo = reader.ReadElementContentAsInt();;
                break;
            case "ParentName":
                if(reader.IsEmptyElement)
                {
                    this.ParentName = string.Empty;
                    reader.Read();
                    break;
                }
                this.ParentName = reader.ReadElementContentAsString();
                break;
            default:
                base.ReadXmlElement(reader);
                break;
            }
        }
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("ExportToFile");
            writer.WriteValue(this.ExportToFile);
            writer.WriteEndElement();
            writer.WriteStartElement("CrmLanguageId");
            writer.WriteValue(this.CrmLanguageId);
            writer.WriteEndElement();
            writer.WriteStartElement("CrmLanguageNo");
            writer.WriteValue(this.CrmLanguageNo);
            writer.WriteEndElement();
            if((this.ParentName != null))
            {
                writer.WriteStartElement("ParentName");
                writer.WriteValue(this.ParentName);
                writer.WriteEndElement();
            }
        }
        protected override object CreateClone()
        {
            return new Language(this);
        }
        protected Language(Language obj) : 
                base(obj)
        {
            if((obj == null))
            {
                throw new System.ArgumentNullException("obj");
            }
            this.ExportToFile = obj.ExportToFile;
            this.CrmLanguageId = obj.CrmLanguageId;
            this.CrmLanguageNo = obj.CrmLanguageNo;
            this.ParentName = obj.ParentName;
        }
    }
}
#pragma warning restore 1584,1711,1572,1581,1580
