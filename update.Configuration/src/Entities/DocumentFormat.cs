namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The DocumentFormat entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("DocumentFormat")]
    internal class DocumentFormat : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DocumentFormat()
        {
        }
        #endregion

        #region Public properties
        public int DocumentGroupId { get; set; }
        
        public int DocumentId { get; set; }
        
        public int LanguageId { get; set; }
        
        public string CrmFormatName { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "DocumentFormat"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "DocumentGroupId":
                    if (reader.IsEmptyElement)
                    {
                        DocumentGroupId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        DocumentGroupId = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "DocumentId":
                    if (reader.IsEmptyElement)
                    {
                        DocumentId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        DocumentId = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "LanguageId":
                    if (reader.IsEmptyElement)
                    {
                        LanguageId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        LanguageId = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "CrmFormatName":
                    if (reader.IsEmptyElement)
                    {
                        CrmFormatName = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        CrmFormatName = reader.ReadElementContentAsString();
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

            writer.WriteStartElement("DocumentGroupId");
            writer.WriteValue(DocumentGroupId);
            writer.WriteEndElement();

            writer.WriteStartElement("DocumentId");
            writer.WriteValue(DocumentId);
            writer.WriteEndElement();

            writer.WriteStartElement("LanguageId");
            writer.WriteValue(LanguageId);
            writer.WriteEndElement();

            if (CrmFormatName != null)
            {
                writer.WriteStartElement("CrmFormatName");
                writer.WriteValue(CrmFormatName);
                writer.WriteEndElement();
            }
        }

        protected override object CreateClone()
        {
            return new DocumentFormat(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected DocumentFormat(DocumentFormat obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            DocumentGroupId = obj.DocumentGroupId;
            DocumentId = obj.DocumentId;
            LanguageId = obj.LanguageId;
            CrmFormatName = obj.CrmFormatName;
        }
        #endregion
    }
}
