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
    [ConfigurationEntity("InfoArea")]
    [ExcludeFromCodeCoverage]
    internal class InfoArea : EntityBase, IBuildable
    {
    #region implementation IBuildable
        public void Build()
        {
            this.Name = TableCache.Current.TableIdToInfoAreaId(this.TableId);
        }
    #endregion
        public InfoArea()
        {
            this.SingularTextGroupId = -1;
            this.SingularTextId = -1;
            this.PluralTextGroupId = -1;
            this.PluralTextId = -1;
        }
        public int TableId
        {
            get;
            set;
        }
        public int SingularTextGroupId
        {
            get;
            set;
        }
        public int SingularTextId
        {
            get;
            set;
        }
        public int PluralTextGroupId
        {
            get;
            set;
        }
        public int PluralTextId
        {
            get;
            set;
        }
        protected override string XmlElementName
        {
            get
            {
                return "InfoArea";
            }
        }
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch(reader.Name)
            {
            case "TableId":
                if(reader.IsEmptyElement)
                {
                    this.TableId = 0;
                    reader.Read();
                    break;
                }
                this.TableId = reader.ReadElementContentAsInt();;
                break;
            case "SingularTextGroupId":
                if(reader.IsEmptyElement)
                {
                    this.SingularTextGroupId = 0;
                    reader.Read();
                    break;
                }
                this.SingularTextGroupId = reader.ReadElementContentAsInt();;
                break;
            case "SingularTextId":
                if(reader.IsEmptyElement)
                {
                    this.SingularTextId = 0;
                    reader.Read();
                    break;
                }
                this.SingularTextId = reader.ReadElementContentAsInt();;
                break;
            case "PluralTextGroupId":
                if(reader.IsEmptyElement)
                {
                    this.PluralTextGroupId = 0;
                    reader.Read();
                    break;
                }
                this.PluralTextGroupId = reader.ReadElementContentAsInt();;
                break;
            case "PluralTextId":
                if(reader.IsEmptyElement)
                {
                    this.PluralTextId = 0;
                    reader.Read();
                    break;
                }
                this.PluralTextId = reader.ReadElementContentAsInt();;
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
            writer.WriteValue(this.TableId);
            writer.WriteEndElement();
            writer.WriteStartElement("SingularTextGroupId");
            writer.WriteValue(this.SingularTextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("SingularTextId");
            writer.WriteValue(this.SingularTextId);
            writer.WriteEndElement();
            writer.WriteStartElement("PluralTextGroupId");
            writer.WriteValue(this.PluralTextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("PluralTextId");
            writer.WriteValue(this.PluralTextId);
            writer.WriteEndElement();
        }
        protected override object CreateClone()
        {
            return new InfoArea(this);
        }
        protected InfoArea(InfoArea obj) : 
                base(obj)
        {
            if((obj == null))
            {
                throw new System.ArgumentNullException("obj");
            }
            this.TableId = obj.TableId;
            this.SingularTextGroupId = obj.SingularTextGroupId;
            this.SingularTextId = obj.SingularTextId;
            this.PluralTextGroupId = obj.PluralTextGroupId;
            this.PluralTextId = obj.PluralTextId;
        }
    }
}
#pragma warning restore 1584,1711,1572,1581,1580
