namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The DocumentField entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("DocumentField")]
    internal class DocumentField : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DocumentField()
        {
        }
        #endregion

        #region Public properties
        public int DocumentGroupId { get; set; }
        
        public int DocumentId { get; set; }
        
        public int DocumentFieldId { get; set; }
        
        public int FieldId { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "DocumentField"; }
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
                
                case "DocumentFieldId":
                    if (reader.IsEmptyElement)
                    {
                        DocumentFieldId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        DocumentFieldId = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "FieldId":
                    if (reader.IsEmptyElement)
                    {
                        FieldId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        FieldId = reader.ReadElementContentAsInt();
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

            writer.WriteStartElement("DocumentFieldId");
            writer.WriteValue(DocumentFieldId);
            writer.WriteEndElement();

            writer.WriteStartElement("FieldId");
            writer.WriteValue(FieldId);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new DocumentField(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected DocumentField(DocumentField obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            DocumentGroupId = obj.DocumentGroupId;
            DocumentId = obj.DocumentId;
            DocumentFieldId = obj.DocumentFieldId;
            FieldId = obj.FieldId;
        }
        #endregion
    }
}
