namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The LoginLanguage entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("LoginLanguage")]
    internal class LoginLanguage : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public LoginLanguage()
        {
			CrmLanguageNo= -1;
        }
        #endregion

        #region Public properties
        public int Export { get; set; }
        
        public int CrmLanguageId { get; set; }
        
        public string ImageFileName { get; set; }
        
        public int DisplayOrder { get; set; }
        
        public string ActiveImageFilename { get; set; }
        
        public string Description { get; set; }
        
        public int CrmLanguageNo { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "LoginLanguage"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "Export":
                    if (reader.IsEmptyElement)
                    {
                        Export = 0;
                        reader.Read();
                    }
                    else		
                    {
                        Export = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "CrmLanguageId":
                    if (reader.IsEmptyElement)
                    {
                        CrmLanguageId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        CrmLanguageId = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "ImageFileName":
                    if (reader.IsEmptyElement)
                    {
                        ImageFileName = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        ImageFileName = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "DisplayOrder":
                    if (reader.IsEmptyElement)
                    {
                        DisplayOrder = 0;
                        reader.Read();
                    }
                    else		
                    {
                        DisplayOrder = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "ActiveImageFilename":
                    if (reader.IsEmptyElement)
                    {
                        ActiveImageFilename = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        ActiveImageFilename = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "Description":
                    if (reader.IsEmptyElement)
                    {
                        Description = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        Description = reader.ReadElementContentAsString();
                    }
                    break;

                case "CrmLanguageNo":
                    if (reader.IsEmptyElement)
                    {
                        CrmLanguageNo = 0;
                        reader.Read();
                    }
                    else		
                    {
                        CrmLanguageNo = reader.ReadElementContentAsInt();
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

            writer.WriteStartElement("Export");
            writer.WriteValue(Export);
            writer.WriteEndElement();

            writer.WriteStartElement("CrmLanguageId");
            writer.WriteValue(CrmLanguageId);
            writer.WriteEndElement();

            if (ImageFileName != null)
            {
                writer.WriteStartElement("ImageFileName");
                writer.WriteValue(ImageFileName);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("DisplayOrder");
            writer.WriteValue(DisplayOrder);
            writer.WriteEndElement();

            if (ActiveImageFilename != null)
            {
                writer.WriteStartElement("ActiveImageFilename");
                writer.WriteValue(ActiveImageFilename);
                writer.WriteEndElement();
            }

            if (Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("CrmLanguageNo");
            writer.WriteValue(CrmLanguageNo);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new LoginLanguage(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected LoginLanguage(LoginLanguage obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            Export = obj.Export;
            CrmLanguageId = obj.CrmLanguageId;
            ImageFileName = obj.ImageFileName;
            DisplayOrder = obj.DisplayOrder;
            ActiveImageFilename = obj.ActiveImageFilename;
            Description = obj.Description;
            CrmLanguageNo = obj.CrmLanguageNo;
        }
        #endregion
    }
}
