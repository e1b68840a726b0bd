using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    #region This part is copied from the config-model templates in codegen

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("MenuEntry")]
    internal class MenuEntry : EntityBase, IHasProcessId
    {
        public MenuEntry()
        {
            ProcessId = -1;
        }

        public int MenuId { get; set; }

        public int MenuEntryId { get; set; }

        public string MenuItemName { get; set; }

        public int ProcessId { get; set; }

        protected override string XmlElementName { get { return "MenuEntry"; } }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "MenuId":
                    if (reader.IsEmptyElement)
                    {
                        MenuId = 0;
                        reader.Read();
                    }
                    else
                    {
                        MenuId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "MenuEntryId":
                    if (reader.IsEmptyElement)
                    {
                        MenuEntryId = 0;
                        reader.Read();
                    }
                    else
                    {
                        MenuEntryId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "MenuItemName":
                    if (reader.IsEmptyElement)
                    {
                        MenuItemName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        MenuItemName = reader.ReadElementContentAsString();
                    }
                    break;
                case "ProcessId":
                    if (reader.IsEmptyElement)
                    {
                        ProcessId = 0;
                        reader.Read();
                    }
                    else
                    {
                        ProcessId = reader.ReadElementContentAsInt();
                    }
                    break;
                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("MenuId");
            writer.WriteValue(MenuId);
            writer.WriteEndElement();
            writer.WriteStartElement("MenuEntryId");
            writer.WriteValue(MenuEntryId);
            writer.WriteEndElement();
            if (this.MenuItemName != null)
            {
            writer.WriteStartElement("MenuItemName");
            writer.WriteValue(MenuItemName);
            writer.WriteEndElement();
            }
            writer.WriteStartElement("ProcessId");
            writer.WriteValue(ProcessId);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new MenuEntry(this);
        }

        protected MenuEntry(MenuEntry obj) : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            MenuId = obj.MenuId;
            MenuEntryId = obj.MenuEntryId;
            MenuItemName = obj.MenuItemName;
            ProcessId = obj.ProcessId;
        }
    }

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("HeaderInfoArea")]
    internal class HeaderInfoArea : EntityBase, IHasProcessId
    {
        public HeaderInfoArea()
        {
            TextGroupId = -1;
            TextId = -1;
            ProcessId = -1;
        }

        public int HeaderId { get; set; }

        public int HeaderInfoAreaId { get; set; }

        public int TableId { get; set; }

        public int TextGroupId { get; set; }

        public int TextId { get; set; }

        public string FilterName { get; set; }

        public int Flags { get; set; }

        public string FieldGroupName { get; set; }

        public string HeaderGroupName { get; set; }

        public string TabCssName { get; set; }

        public int LinkId { get; set; }

        public string SubListParams { get; set; }

        public string ContextMenu { get; set; }

        public string SearchAndListName { get; set; }

        public string FormName { get; set; }

        public int ProcessId { get; set; }

        protected override string XmlElementName { get { return "HeaderInfoArea"; } }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "HeaderId":
                    if (reader.IsEmptyElement)
                    {
                        HeaderId = 0;
                        reader.Read();
                    }
                    else
                    {
                        HeaderId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "HeaderInfoAreaId":
                    if (reader.IsEmptyElement)
                    {
                        HeaderInfoAreaId = 0;
                        reader.Read();
                    }
                    else
                    {
                        HeaderInfoAreaId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "TableId":
                    if (reader.IsEmptyElement)
                    {
                        TableId = 0;
                        reader.Read();
                    }
                    else
                    {
                        TableId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "TextGroupId":
                    if (reader.IsEmptyElement)
                    {
                        TextGroupId = 0;
                        reader.Read();
                    }
                    else
                    {
                        TextGroupId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "TextId":
                    if (reader.IsEmptyElement)
                    {
                        TextId = 0;
                        reader.Read();
                    }
                    else
                    {
                        TextId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "FilterName":
                    if (reader.IsEmptyElement)
                    {
                        FilterName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        FilterName = reader.ReadElementContentAsString();
                    }
                    break;
                case "Flags":
                    if (reader.IsEmptyElement)
                    {
                        Flags = 0;
                        reader.Read();
                    }
                    else
                    {
                        Flags = reader.ReadElementContentAsInt();
                    }
                    break;
                case "FieldGroupName":
                    if (reader.IsEmptyElement)
                    {
                        FieldGroupName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        FieldGroupName = reader.ReadElementContentAsString();
                    }
                    break;
                case "HeaderGroupName":
                    if (reader.IsEmptyElement)
                    {
                        HeaderGroupName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        HeaderGroupName = reader.ReadElementContentAsString();
                    }
                    break;
                case "TabCssName":
                    if (reader.IsEmptyElement)
                    {
                        TabCssName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        TabCssName = reader.ReadElementContentAsString();
                    }
                    break;
                case "LinkId":
                    if (reader.IsEmptyElement)
                    {
                        LinkId = 0;
                        reader.Read();
                    }
                    else
                    {
                        LinkId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "SubListParams":
                    if (reader.IsEmptyElement)
                    {
                        SubListParams = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        SubListParams = reader.ReadElementContentAsString();
                    }
                    break;
                case "ContextMenu":
                    if (reader.IsEmptyElement)
                    {
                        ContextMenu = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        ContextMenu = reader.ReadElementContentAsString();
                    }
                    break;
                case "SearchAndListName":
                    if (reader.IsEmptyElement)
                    {
                        SearchAndListName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        SearchAndListName = reader.ReadElementContentAsString();
                    }
                    break;
                case "FormName":
                    if (reader.IsEmptyElement)
                    {
                        FormName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        FormName = reader.ReadElementContentAsString();
                    }
                    break;
                case "ProcessId":
                    if (reader.IsEmptyElement)
                    {
                        ProcessId = 0;
                        reader.Read();
                    }
                    else
                    {
                        ProcessId = reader.ReadElementContentAsInt();
                    }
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
            writer.WriteValue(HeaderId);
            writer.WriteEndElement();
            writer.WriteStartElement("HeaderInfoAreaId");
            writer.WriteValue(HeaderInfoAreaId);
            writer.WriteEndElement();
            writer.WriteStartElement("TableId");
            writer.WriteValue(TableId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(TextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextId");
            writer.WriteValue(TextId);
            writer.WriteEndElement();
            if (this.FilterName != null)
            {
            writer.WriteStartElement("FilterName");
            writer.WriteValue(FilterName);
            writer.WriteEndElement();
            }
            writer.WriteStartElement("Flags");
            writer.WriteValue(Flags);
            writer.WriteEndElement();
            if (this.FieldGroupName != null)
            {
            writer.WriteStartElement("FieldGroupName");
            writer.WriteValue(FieldGroupName);
            writer.WriteEndElement();
            }
            if (this.HeaderGroupName != null)
            {
            writer.WriteStartElement("HeaderGroupName");
            writer.WriteValue(HeaderGroupName);
            writer.WriteEndElement();
            }
            if (this.TabCssName != null)
            {
            writer.WriteStartElement("TabCssName");
            writer.WriteValue(TabCssName);
            writer.WriteEndElement();
            }
            writer.WriteStartElement("LinkId");
            writer.WriteValue(LinkId);
            writer.WriteEndElement();
            if (this.SubListParams != null)
            {
            writer.WriteStartElement("SubListParams");
            writer.WriteValue(SubListParams);
            writer.WriteEndElement();
            }
            if (this.ContextMenu != null)
            {
            writer.WriteStartElement("ContextMenu");
            writer.WriteValue(ContextMenu);
            writer.WriteEndElement();
            }
            if (this.SearchAndListName != null)
            {
            writer.WriteStartElement("SearchAndListName");
            writer.WriteValue(SearchAndListName);
            writer.WriteEndElement();
            }
            if (this.FormName != null)
            {
            writer.WriteStartElement("FormName");
            writer.WriteValue(FormName);
            writer.WriteEndElement();
            }
            writer.WriteStartElement("ProcessId");
            writer.WriteValue(ProcessId);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new HeaderInfoArea(this);
        }

        protected HeaderInfoArea(HeaderInfoArea obj) : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            HeaderId = obj.HeaderId;
            HeaderInfoAreaId = obj.HeaderInfoAreaId;
            TableId = obj.TableId;
            TextGroupId = obj.TextGroupId;
            TextId = obj.TextId;
            FilterName = obj.FilterName;
            Flags = obj.Flags;
            FieldGroupName = obj.FieldGroupName;
            HeaderGroupName = obj.HeaderGroupName;
            TabCssName = obj.TabCssName;
            LinkId = obj.LinkId;
            SubListParams = obj.SubListParams;
            ContextMenu = obj.ContextMenu;
            SearchAndListName = obj.SearchAndListName;
            FormName = obj.FormName;
            ProcessId = obj.ProcessId;
        }
    }

    #endregion

}
