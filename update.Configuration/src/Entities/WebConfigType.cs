namespace update.Configuration.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Configuration;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("WebConfigType")]
    internal class WebConfigType : EntityBase
    {
        public bool IsCheckMenu
        {
            get { return this.Name == "Check:Menu"; }
        }

        public bool IsSpecial
        {
            get { return !string.IsNullOrEmpty(this.SelectStatement); }
        }

        public bool IsCatalog
        {
            get { return this.Name == "Catalog"; }
        }

        protected override string XmlElementName
        {
            get
            {
                return "WebConfigType";
            }
        }

        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            switch (reader.Name)
            {
                case "HasOptions":
                    if (reader.IsEmptyElement)
                    {
                        this.HasOptions = false;
                        reader.Read();
                    }
                    else
                    {
                        this.HasOptions = reader.ReadElementContentAsBoolean();
                    }
                    break;

                case "SelectStatement":
                    if (reader.IsEmptyElement)
                    {
                        this.SelectStatement = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.SelectStatement = reader.ReadElementContentAsString();
                    }
                    break;

                case "HasConfig":
                    if (reader.IsEmptyElement)
                    {
                        this.HasConfig = false;
                        reader.Read();
                    }
                    else
                    {
                        this.HasConfig = reader.ReadElementContentAsBoolean();
                    }
                    break;

                case "HasVerticalId":
                    if (reader.IsEmptyElement)
                    {
                        this.HasVerticalId = false;
                        reader.Read();
                    }
                    else
                    {
                        this.HasVerticalId = reader.ReadElementContentAsBoolean();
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
            writer.WriteStartElement("HasOptions");
            writer.WriteValue(this.HasOptions);
            writer.WriteEndElement();
            if (this.SelectStatement != null)
            {
                writer.WriteStartElement("SelectStatement");
                writer.WriteValue(this.SelectStatement);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("HasConfig");
            writer.WriteValue(this.HasConfig);
            writer.WriteEndElement();
            writer.WriteStartElement("HasVerticalId");
            writer.WriteValue(this.HasVerticalId);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new WebConfigType(this);
        }

        protected WebConfigType(WebConfigType obj) : base(obj)
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            this.HasOptions = obj.HasOptions;
            this.SelectStatement = obj.SelectStatement;
            this.HasConfig = obj.HasConfig;
            this.HasVerticalId = obj.HasVerticalId;
        }

        public WebConfigType() : base() { }

        public bool HasOptions { get; set; }
        public string SelectStatement { get; set; }
        public bool HasConfig { get; set; }
        public bool HasVerticalId { get; set; }
    }
}
