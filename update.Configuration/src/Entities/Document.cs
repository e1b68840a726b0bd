namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The Document entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("Document")]
    internal class Document : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Document()
        {
			TextGroupId= -1;
			TextId= -1;
        }
        #endregion

        #region Public properties
        public int DocumentGroupId { get; set; }
        
        public int DocumentId { get; set; }
        
        public int TextGroupId { get; set; }
        
        public int TextId { get; set; }
        
        public int Flags { get; set; }
        
        public IEntityCollection<DocumentFormat> Formats { get; set; }
        
        public IEntityCollection<DocumentField> Fields { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "Document"; }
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
                
                case "DocumentFormatCollection":
                    if (Formats == null)
                    {
                        Formats = EntityCollection.Create<DocumentFormat>();
                    }
            
                    EntityXmlTools.Read<DocumentFormat>(reader, Formats, null);
                    break;

                case "DocumentFieldCollection":
                    if (Fields == null)
                    {
                        Fields = EntityCollection.Create<DocumentField>();
                    }
            
                    EntityXmlTools.Read<DocumentField>(reader, Fields, null);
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

            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(TextGroupId);
            writer.WriteEndElement();

            writer.WriteStartElement("TextId");
            writer.WriteValue(TextId);
            writer.WriteEndElement();

            writer.WriteStartElement("Flags");
            writer.WriteValue(Flags);
            writer.WriteEndElement();

            EntityXmlTools.Write<DocumentFormat>(writer, Formats);
            EntityXmlTools.Write<DocumentField>(writer, Fields);
        }

        protected override object CreateClone()
        {
            return new Document(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected Document(Document obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            DocumentGroupId = obj.DocumentGroupId;
            DocumentId = obj.DocumentId;
            TextGroupId = obj.TextGroupId;
            TextId = obj.TextId;
            Flags = obj.Flags;
            
            if (obj.Formats != null)
            {
                Formats = (IEntityCollection<DocumentFormat>)obj.Formats.Clone();
            }

            if (obj.Fields != null)
            {
                Fields = (IEntityCollection<DocumentField>)obj.Fields.Clone();
            }
        }
        #endregion
    }
}
