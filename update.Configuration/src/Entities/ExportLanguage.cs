namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The ExportLanguage entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("ExportLanguage")]
    internal class ExportLanguage : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExportLanguage()
        {
        }
        #endregion

        #region Public properties
        public bool Editable { get; set; }
        
        public bool Exportable { get; set; }
        
        public bool Visible { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "ExportLanguage"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "Editable":
                    if (reader.IsEmptyElement)
                    {
                        Editable = false;
                        reader.Read();
                    }
                    else		
                    {
                        Editable = reader.ReadElementContentAsBoolean();
                    }
                    break;
                
                case "Exportable":
                    if (reader.IsEmptyElement)
                    {
                        Exportable = false;
                        reader.Read();
                    }
                    else		
                    {
                        Exportable = reader.ReadElementContentAsBoolean();
                    }
                    break;
                
                case "Visible":
                    if (reader.IsEmptyElement)
                    {
                        Visible = false;
                        reader.Read();
                    }
                    else		
                    {
                        Visible = reader.ReadElementContentAsBoolean();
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

            writer.WriteStartElement("Editable");
            writer.WriteValue(Editable);
            writer.WriteEndElement();

            writer.WriteStartElement("Exportable");
            writer.WriteValue(Exportable);
            writer.WriteEndElement();

            writer.WriteStartElement("Visible");
            writer.WriteValue(Visible);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new ExportLanguage(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected ExportLanguage(ExportLanguage obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            Editable = obj.Editable;
            Exportable = obj.Exportable;
            Visible = obj.Visible;
        }
        #endregion
    }
}
