namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The ConfigUnit entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("ConfigUnit")]
    internal class ConfigUnit : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConfigUnit()
        {
        }
        #endregion

        #region Public properties
        public string UnitType { get; set; }
        
        public int OriginId { get; set; }
        
        public int ParentConfigId { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "ConfigUnit"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "UnitType":
                    if (reader.IsEmptyElement)
                    {
                        UnitType = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        UnitType = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "OriginId":
                    if (reader.IsEmptyElement)
                    {
                        OriginId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        OriginId = reader.ReadElementContentAsInt();
                    }
                    break;
                
                case "ParentConfigId":
                    if (reader.IsEmptyElement)
                    {
                        ParentConfigId = 0;
                        reader.Read();
                    }
                    else		
                    {
                        ParentConfigId = reader.ReadElementContentAsInt();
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

            if (UnitType != null)
            {
                writer.WriteStartElement("UnitType");
                writer.WriteValue(UnitType);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("OriginId");
            writer.WriteValue(OriginId);
            writer.WriteEndElement();

            writer.WriteStartElement("ParentConfigId");
            writer.WriteValue(ParentConfigId);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new ConfigUnit(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected ConfigUnit(ConfigUnit obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            UnitType = obj.UnitType;
            OriginId = obj.OriginId;
            ParentConfigId = obj.ParentConfigId;
        }
        #endregion
    }
}
