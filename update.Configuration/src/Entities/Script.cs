namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The Script entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("Script")]
    internal class Script : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Script()
        {
        }
        #endregion

        #region Public properties
        public string FileName { get; set; }
        
        public string Description { get; set; }
        
        public int DisplayOrder { get; set; }
        
        public int Flags { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "Script"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "FileName":
                    if (reader.IsEmptyElement)
                    {
                        FileName = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        FileName = reader.ReadElementContentAsString();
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
                
                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            if (FileName != null)
            {
                writer.WriteStartElement("FileName");
                writer.WriteValue(FileName);
                writer.WriteEndElement();
            }

            if (Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("DisplayOrder");
            writer.WriteValue(DisplayOrder);
            writer.WriteEndElement();

            writer.WriteStartElement("Flags");
            writer.WriteValue(Flags);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new Script(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected Script(Script obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            FileName = obj.FileName;
            Description = obj.Description;
            DisplayOrder = obj.DisplayOrder;
            Flags = obj.Flags;
        }
        #endregion
    }
}
