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
    [ConfigurationEntity("FieldLabel")]
    [ExcludeFromCodeCoverage]
    internal class FieldLabel : EntityBase, IBuildable
    {
    #region implementation IBuildable
        public void Build()
        {
            var tableCache = TableCache.Current;
            this.Name = ((tableCache.TableIdToInfoAreaId(this.TableId) + ".") 
                        + tableCache.GetCrmFieldId(this.TableId, this.FieldId));
        }
    #endregion
        public FieldLabel()
        {
            this.TextGroupId = -1;
            this.TextId = -1;
        }
        public int TableId
        {
            get;
            set;
        }
        public int FieldId
        {
            get;
            set;
        }
        public int TextGroupId
        {
            get;
            set;
        }
        public int TextId
        {
            get;
            set;
        }
        protected override string XmlElementName
        {
            get
            {
                return "FieldLabel";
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
            case "FieldId":
                if(reader.IsEmptyElement)
                {
                    this.FieldId = 0;
                    reader.Read();
                    break;
                }
                this.FieldId = reader.ReadElementContentAsInt();;
                break;
            case "TextGroupId":
                if(reader.IsEmptyElement)
                {
                    this.TextGroupId = 0;
                    reader.Read();
                    break;
                }
                this.TextGroupId = reader.ReadElementContentAsInt();;
                break;
            case "TextId":
                if(reader.IsEmptyElement)
                {
                    this.TextId = 0;
                    reader.Read();
                    break;
                }
                this.TextId = reader.ReadElementContentAsInt();;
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
            writer.WriteStartElement("FieldId");
            writer.WriteValue(this.FieldId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(this.TextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextId");
            writer.WriteValue(this.TextId);
            writer.WriteEndElement();
        }
        protected override object CreateClone()
        {
            return new FieldLabel(this);
        }
        protected FieldLabel(FieldLabel obj) : 
                base(obj)
        {
            if((obj == null))
            {
                throw new System.ArgumentNullException("obj");
            }
            this.TableId = obj.TableId;
            this.FieldId = obj.FieldId;
            this.TextGroupId = obj.TextGroupId;
            this.TextId = obj.TextId;
        }
    }
}
#pragma warning restore 1584,1711,1572,1581,1580
