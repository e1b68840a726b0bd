namespace update.Configuration.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml;
    using System.Configuration;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("SearchAndList")]
    internal class SearchAndList : EntityBase
    {
        public int MatchPostFix(string matchPostFix)
        {
            if (this.Name == null) { return 0; }
            int postFixIndex = this.Name.LastIndexOf('-');
            string postFix = (postFixIndex < 0 ? null : this.Name.Substring(postFixIndex+1));

            int result = 0;
            if (string.Compare(postFix, matchPostFix, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                result = 100;
            }
            else if (!String.IsNullOrEmpty(postFix))
            {
                if (postFix.Split(',').Any(p => string.Compare(p, matchPostFix, System.StringComparison.OrdinalIgnoreCase) == 0))
                {
                    result = 75;
                }
            }
            else if (postFix != null && postFix.Length == 0)
            {
                result = 50;
            }
            else
            {
                result = 25;
            }
            return result;
        }

        protected override string XmlElementName
        {
            get
            {
                return "SearchAndList";
            }
        }

        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            switch (reader.Name)
            {
                case "FieldGroupName":
                    if (reader.IsEmptyElement)
                    {
                        this.FieldGroupName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.FieldGroupName = reader.ReadElementContentAsString();
                    }
                    break;

                case "HeaderGroupName":
                    if (reader.IsEmptyElement)
                    {
                        this.HeaderGroupName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.HeaderGroupName = reader.ReadElementContentAsString();
                    }
                    break;

                case "MenuName":
                    if (reader.IsEmptyElement)
                    {
                        this.MenuName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.MenuName = reader.ReadElementContentAsString();
                    }
                    break;

                case "DefaultActionMenuName":
                    if (reader.IsEmptyElement)
                    {
                        this.DefaultActionMenuName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.DefaultActionMenuName = reader.ReadElementContentAsString();
                    }
                    break;

                case "AbcSearchFieldId":
                    if (reader.IsEmptyElement)
                    {
                        this.AbcSearchFieldId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.AbcSearchFieldId = reader.ReadElementContentAsInt();
                    }
                    break;

                case "TableId":
                    if (reader.IsEmptyElement)
                    {
                        this.TableId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.TableId = reader.ReadElementContentAsInt();
                    }
                    break;

                case "HelpId":
                    if (reader.IsEmptyElement)
                    {
                        this.HelpId = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.HelpId = reader.ReadElementContentAsString();
                    }
                    break;

                case "AttributeListName":
                    if (reader.IsEmptyElement)
                    {
                        this.AttributeListName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.AttributeListName = reader.ReadElementContentAsString();
                    }
                    break;

                case "TopContextMenu":
                    if (reader.IsEmptyElement)
                    {
                        this.TopContextMenu = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.TopContextMenu = reader.ReadElementContentAsString();
                    }
                    break;

                case "BottomContextMenu":
                    if (reader.IsEmptyElement)
                    {
                        this.BottomContextMenu = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.BottomContextMenu = reader.ReadElementContentAsString();
                    }
                    break;

                case "NavigationContextMenu":
                    if (reader.IsEmptyElement)
                    {
                        this.NavigationContextMenu = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.NavigationContextMenu = reader.ReadElementContentAsString();
                    }
                    break;

                case "ViewManagerObject":
                    if (reader.IsEmptyElement)
                    {
                        this.ViewManagerObject = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.ViewManagerObject = reader.ReadElementContentAsString();
                    }
                    break;

                case "FilterName":
                    if (reader.IsEmptyElement)
                    {
                        this.FilterName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.FilterName = reader.ReadElementContentAsString();
                    }
                    break;

                case "Description":
                    if (reader.IsEmptyElement)
                    {
                        this.Description = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Description = reader.ReadElementContentAsString();
                    }
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            if (this.FieldGroupName != null)
            {
                writer.WriteStartElement("FieldGroupName");
                writer.WriteValue(this.FieldGroupName);
                writer.WriteEndElement();
            }
            if (this.HeaderGroupName != null)
            {
                writer.WriteStartElement("HeaderGroupName");
                writer.WriteValue(this.HeaderGroupName);
                writer.WriteEndElement();
            }
            if (this.MenuName != null)
            {
                writer.WriteStartElement("MenuName");
                writer.WriteValue(this.MenuName);
                writer.WriteEndElement();
            }
            if (this.DefaultActionMenuName != null)
            {
                writer.WriteStartElement("DefaultActionMenuName");
                writer.WriteValue(this.DefaultActionMenuName);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("AbcSearchFieldId");
            writer.WriteValue(this.AbcSearchFieldId);
            writer.WriteEndElement();
            writer.WriteStartElement("TableId");
            writer.WriteValue(this.TableId);
            writer.WriteEndElement();
            if (this.HelpId != null)
            {
                writer.WriteStartElement("HelpId");
                writer.WriteValue(this.HelpId);
                writer.WriteEndElement();
            }
            if (this.AttributeListName != null)
            {
                writer.WriteStartElement("AttributeListName");
                writer.WriteValue(this.AttributeListName);
                writer.WriteEndElement();
            }
            if (this.TopContextMenu != null)
            {
                writer.WriteStartElement("TopContextMenu");
                writer.WriteValue(this.TopContextMenu);
                writer.WriteEndElement();
            }
            if (this.BottomContextMenu != null)
            {
                writer.WriteStartElement("BottomContextMenu");
                writer.WriteValue(this.BottomContextMenu);
                writer.WriteEndElement();
            }
            if (this.NavigationContextMenu != null)
            {
                writer.WriteStartElement("NavigationContextMenu");
                writer.WriteValue(this.NavigationContextMenu);
                writer.WriteEndElement();
            }
            if (this.ViewManagerObject != null)
            {
                writer.WriteStartElement("ViewManagerObject");
                writer.WriteValue(this.ViewManagerObject);
                writer.WriteEndElement();
            }
            if (this.FilterName != null)
            {
                writer.WriteStartElement("FilterName");
                writer.WriteValue(this.FilterName);
                writer.WriteEndElement();
            }
            if (this.Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(this.Description);
                writer.WriteEndElement();
            }
        }

        protected override object CreateClone()
        {
            return new SearchAndList(this);
        }

        protected SearchAndList(SearchAndList obj) : base(obj)
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            this.FieldGroupName = obj.FieldGroupName;
            this.HeaderGroupName = obj.HeaderGroupName;
            this.MenuName = obj.MenuName;
            this.DefaultActionMenuName = obj.DefaultActionMenuName;
            this.AbcSearchFieldId = obj.AbcSearchFieldId;
            this.TableId = obj.TableId;
            this.HelpId = obj.HelpId;
            this.AttributeListName = obj.AttributeListName;
            this.TopContextMenu = obj.TopContextMenu;
            this.BottomContextMenu = obj.BottomContextMenu;
            this.NavigationContextMenu = obj.NavigationContextMenu;
            this.ViewManagerObject = obj.ViewManagerObject;
            this.FilterName = obj.FilterName;
            this.Description = obj.Description;
        }

        public SearchAndList() : base() { this.TableId = -1; }

        public string FieldGroupName { get; set; }
        public string HeaderGroupName { get; set; }
        public string MenuName { get; set; }
        public string DefaultActionMenuName { get; set; }
        public int AbcSearchFieldId { get; set; }
        public int TableId { get; set; }
        public string HelpId { get; set; }
        public string AttributeListName { get; set; }
        public string TopContextMenu { get; set; }
        public string BottomContextMenu { get; set; }
        public string NavigationContextMenu { get; set; }
        public string ViewManagerObject { get; set; }
        public string FilterName { get; set; }
        public string Description { get; set; }
    }
}
