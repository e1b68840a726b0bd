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
    [ConfigurationEntity("MenuItem")]
    [ExcludeFromCodeCoverage]
    internal class MenuItem : EntityBase, IHasProcessId
    {
    #region implementation IHasProcessId
        public void SetId(int id)
        {
            this.Id = id;
            var entries = this.Entries;
            if ((entries != null))
            {
                foreach (var entry in entries)
                {
                    entry.MenuId = id;
                }
            }
        }
    #endregion
        public MenuItem()
        {
            this.TextGroupId = -1;
            this.TextId = -1;
            this.ProcessId = -1;
            this.CaptionTextGroupId = -1;
            this.CaptionTextId = -1;
        }
        public string Description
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
        public bool Visible
        {
            get;
            set;
        }
        public string InfoAreaId
        {
            get;
            set;
        }
        public string ImageName
        {
            get;
            set;
        }
        public bool IsApplicationMenu
        {
            get;
            set;
        }
        public string ExternalKey
        {
            get;
            set;
        }
        public string AttributeListName
        {
            get;
            set;
        }
        public string AlternateImageName
        {
            get;
            set;
        }
        public string QuickLinkContext
        {
            get;
            set;
        }
        public string HotKey
        {
            get;
            set;
        }
        public int ProcessId
        {
            get;
            set;
        }
        public bool IsMainMenu
        {
            get;
            set;
        }
        public string DocumentGroupName
        {
            get;
            set;
        }
        public int CaptionTextGroupId
        {
            get;
            set;
        }
        public int CaptionTextId
        {
            get;
            set;
        }
        public bool ExtendsParent
        {
            get;
            set;
        }
        public string DefaultActionMenuName
        {
            get;
            set;
        }
        public int ActionId
        {
            get;
            set;
        }
        public IEntityCollection<MenuEntry> Entries
        {
            get;
            set;
        }
        protected override string XmlElementName
        {
            get
            {
                return "MenuItem";
            }
        }
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch(reader.Name)
            {
            case "Description":
                if(reader.IsEmptyElement)
                {
                    this.Description = string.Empty;
                    reader.Read();
                    break;
                }
                this.Description = reader.ReadElementContentAsString();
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
            case "Visible":
                if(reader.IsEmptyElement)
                {
                    this.Visible = false;
                    reader.Read();
                    break;
                }
                this.Visible = reader.ReadElementContentAsBoolean();
                break;
            case "InfoAreaId":
                if(reader.IsEmptyElement)
                {
                    this.InfoAreaId = string.Empty;
                    reader.Read();
                    break;
                }
                this.InfoAreaId = reader.ReadElementContentAsString();
                break;
            case "ImageName":
                if(reader.IsEmptyElement)
                {
                    this.ImageName = string.Empty;
                    reader.Read();
                    break;
                }
                this.ImageName = reader.ReadElementContentAsString();
                break;
            case "IsApplicationMenu":
                if(reader.IsEmptyElement)
                {
                    this.IsApplicationMenu = false;
                    reader.Read();
                    break;
                }
                this.IsApplicationMenu = reader.ReadElementContentAsBoolean();
                break;
            case "ExternalKey":
                if(reader.IsEmptyElement)
                {
                    this.ExternalKey = string.Empty;
                    reader.Read();
                    break;
                }
                this.ExternalKey = reader.ReadElementContentAsString();
                break;
            case "AttributeListName":
                if(reader.IsEmptyElement)
                {
                    this.AttributeListName = string.Empty;
                    reader.Read();
                    break;
                }
                this.AttributeListName = reader.ReadElementContentAsString();
                break;
            case "AlternateImageName":
                if(reader.IsEmptyElement)
                {
                    this.AlternateImageName = string.Empty;
                    reader.Read();
                    break;
                }
                this.AlternateImageName = reader.ReadElementContentAsString();
                break;
            case "QuickLinkContext":
                if(reader.IsEmptyElement)
                {
                    this.QuickLinkContext = string.Empty;
                    reader.Read();
                    break;
                }
                this.QuickLinkContext = reader.ReadElementContentAsString();
                break;
            case "HotKey":
                if(reader.IsEmptyElement)
                {
                    this.HotKey = string.Empty;
                    reader.Read();
                    break;
                }
                this.HotKey = reader.ReadElementContentAsString();
                break;
            case "ProcessId":
                if(reader.IsEmptyElement)
                {
                    this.ProcessId = 0;
                    reader.Read();
                    break;
                }
                this.ProcessId = reader.ReadElementContentAsInt();;
                break;
            case "IsMainMenu":
                if(reader.IsEmptyElement)
                {
                    this.IsMainMenu = false;
                    reader.Read();
                    break;
                }
                this.IsMainMenu = reader.ReadElementContentAsBoolean();
                break;
            case "DocumentGroupName":
                if(reader.IsEmptyElement)
                {
                    this.DocumentGroupName = string.Empty;
                    reader.Read();
                    break;
                }
                this.DocumentGroupName = reader.ReadElementContentAsString();
                break;
            case "CaptionTextGroupId":
                if(reader.IsEmptyElement)
                {
                    this.CaptionTextGroupId = 0;
                    reader.Read();
                    break;
                }
                this.CaptionTextGroupId = reader.ReadElementContentAsInt();;
                break;
            case "CaptionTextId":
                if(reader.IsEmptyElement)
                {
                    this.CaptionTextId = 0;
                    reader.Read();
                    break;
                }
                this.CaptionTextId = reader.ReadElementContentAsInt();;
                break;
            case "ExtendsParent":
                if(reader.IsEmptyElement)
                {
                    this.ExtendsParent = false;
                    reader.Read();
                    break;
                }
                this.ExtendsParent = reader.ReadElementContentAsBoolean();
                break;
            case "DefaultActionMenuName":
                if(reader.IsEmptyElement)
                {
                    this.DefaultActionMenuName = string.Empty;
                    reader.Read();
                    break;
                }
                this.DefaultActionMenuName = reader.ReadElementContentAsString();
                break;
            case "ActionId":
                if(reader.IsEmptyElement)
                {
                    this.ActionId = 0;
                    reader.Read();
                    break;
                }
                this.ActionId = reader.ReadElementContentAsInt();;
                break;
            case "MenuEntryCollection":
                if((this.Entries == null))
                {
                    this.Entries = EntityCollection.Create<MenuEntry>();
                }
                EntityXmlTools.Read<MenuEntry>(reader, this.Entries);
                break;
            default:
                base.ReadXmlElement(reader);
                break;
            }
        }
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            if((this.Description != null))
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(this.Description);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(this.TextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextId");
            writer.WriteValue(this.TextId);
            writer.WriteEndElement();
            writer.WriteStartElement("Visible");
            writer.WriteValue(this.Visible);
            writer.WriteEndElement();
            if((this.InfoAreaId != null))
            {
                writer.WriteStartElement("InfoAreaId");
                writer.WriteValue(this.InfoAreaId);
                writer.WriteEndElement();
            }
            if((this.ImageName != null))
            {
                writer.WriteStartElement("ImageName");
                writer.WriteValue(this.ImageName);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("IsApplicationMenu");
            writer.WriteValue(this.IsApplicationMenu);
            writer.WriteEndElement();
            if((this.ExternalKey != null))
            {
                writer.WriteStartElement("ExternalKey");
                writer.WriteValue(this.ExternalKey);
                writer.WriteEndElement();
            }
            if((this.AttributeListName != null))
            {
                writer.WriteStartElement("AttributeListName");
                writer.WriteValue(this.AttributeListName);
                writer.WriteEndElement();
            }
            if((this.AlternateImageName != null))
            {
                writer.WriteStartElement("AlternateImageName");
                writer.WriteValue(this.AlternateImageName);
                writer.WriteEndElement();
            }
            if((this.QuickLinkContext != null))
            {
                writer.WriteStartElement("QuickLinkContext");
                writer.WriteValue(this.QuickLinkContext);
                writer.WriteEndElement();
            }
            if((this.HotKey != null))
            {
                writer.WriteStartElement("HotKey");
                writer.WriteValue(this.HotKey);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("ProcessId");
            writer.WriteValue(this.ProcessId);
            writer.WriteEndElement();
            writer.WriteStartElement("IsMainMenu");
            writer.WriteValue(this.IsMainMenu);
            writer.WriteEndElement();
            if((this.DocumentGroupName != null))
            {
                writer.WriteStartElement("DocumentGroupName");
                writer.WriteValue(this.DocumentGroupName);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("CaptionTextGroupId");
            writer.WriteValue(this.CaptionTextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("CaptionTextId");
            writer.WriteValue(this.CaptionTextId);
            writer.WriteEndElement();
            writer.WriteStartElement("ExtendsParent");
            writer.WriteValue(this.ExtendsParent);
            writer.WriteEndElement();
            if((this.DefaultActionMenuName != null))
            {
                writer.WriteStartElement("DefaultActionMenuName");
                writer.WriteValue(this.DefaultActionMenuName);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("ActionId");
            writer.WriteValue(this.ActionId);
            writer.WriteEndElement();
            EntityXmlTools.Write<MenuEntry>(writer, this.Entries);
        }
        protected override object CreateClone()
        {
            return new MenuItem(this);
        }
        protected MenuItem(MenuItem obj) : 
                base(obj)
        {
            if((obj == null))
            {
                throw new System.ArgumentNullException("obj");
            }
            this.Description = obj.Description;
            this.TextGroupId = obj.TextGroupId;
            this.TextId = obj.TextId;
            this.Visible = obj.Visible;
            this.InfoAreaId = obj.InfoAreaId;
            this.ImageName = obj.ImageName;
            this.IsApplicationMenu = obj.IsApplicationMenu;
            this.ExternalKey = obj.ExternalKey;
            this.AttributeListName = obj.AttributeListName;
            this.AlternateImageName = obj.AlternateImageName;
            this.QuickLinkContext = obj.QuickLinkContext;
            this.HotKey = obj.HotKey;
            this.ProcessId = obj.ProcessId;
            this.IsMainMenu = obj.IsMainMenu;
            this.DocumentGroupName = obj.DocumentGroupName;
            this.CaptionTextGroupId = obj.CaptionTextGroupId;
            this.CaptionTextId = obj.CaptionTextId;
            this.ExtendsParent = obj.ExtendsParent;
            this.DefaultActionMenuName = obj.DefaultActionMenuName;
            this.ActionId = obj.ActionId;
            if((obj.Entries != null))
            {
                this.Entries = ((IEntityCollection<MenuEntry>)(obj.Entries.Clone()));
            }
        }
    }
}
#pragma warning restore 1584,1711,1572,1581,1580
