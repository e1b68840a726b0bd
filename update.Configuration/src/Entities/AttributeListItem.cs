namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The AttributeListItem entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("AttributeListItem")]
    internal class AttributeListItem : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AttributeListItem()
        {
        }
        #endregion

        #region Public properties
        public int AttributeListId { get; set; }
        
        public string AttributeName { get; set; }
        
        public string AttributeValue { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "AttributeListItem"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "AttributeListId":
                    if (reader.IsEmptyElement)
                    {
                        AttributeListId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        AttributeListId = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "AttributeName":
                    if (reader.IsEmptyElement)
                    {
                        AttributeName = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        AttributeName = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "AttributeValue":
                    if (reader.IsEmptyElement)
                    {
                        AttributeValue = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        AttributeValue = reader.ReadElementContentAsString();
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

            writer.WriteStartElement("AttributeListId");
            writer.WriteValue(AttributeListId);
            writer.WriteEndElement();

            if (AttributeName != null)
            {
                writer.WriteStartElement("AttributeName");
                writer.WriteValue(AttributeName);
                writer.WriteEndElement();
            }

            if (AttributeValue != null)
            {
                writer.WriteStartElement("AttributeValue");
                writer.WriteValue(AttributeValue);
                writer.WriteEndElement();
            }
        }

        protected override object CreateClone()
        {
            return new AttributeListItem(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected AttributeListItem(AttributeListItem obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            AttributeListId = obj.AttributeListId;
            AttributeName = obj.AttributeName;
            AttributeValue = obj.AttributeValue;
        }
        #endregion
    }
}
