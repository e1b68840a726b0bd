namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The RemoteDeleteItem entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("RemoteDeleteItem")]
    internal class RemoteDeleteItem : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RemoteDeleteItem()
        {
        }
        #endregion

        #region Public properties
        public string UnitType { get; set; }
        
        public string Unit { get; set; }
        
        public string SubUnit { get; set; }
        
        public DateTime Date { get; set; }
        
        public int Flag { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "RemoteDeleteItem"; }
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
                
                case "Unit":
                    if (reader.IsEmptyElement)
                    {
                        Unit = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        Unit = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "SubUnit":
                    if (reader.IsEmptyElement)
                    {
                        SubUnit = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        SubUnit = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "Date":
                    if (reader.IsEmptyElement)
                    {
                        Date = DateTime.MinValue;
                        reader.Read();
                    }
                    else		
                    {
                        Date = reader.ReadElementContentAsDateTime();
                    }
                    break;
                
                case "Flag":
                    if (reader.IsEmptyElement)
                    {
                        Flag = 0;
                        reader.Read();
                    }
                    else		
                    {
                        Flag = reader.ReadElementContentAsInt();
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

            if (Unit != null)
            {
                writer.WriteStartElement("Unit");
                writer.WriteValue(Unit);
                writer.WriteEndElement();
            }

            if (SubUnit != null)
            {
                writer.WriteStartElement("SubUnit");
                writer.WriteValue(SubUnit);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Date");
            writer.WriteValue(Date);
            writer.WriteEndElement();

            writer.WriteStartElement("Flag");
            writer.WriteValue(Flag);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new RemoteDeleteItem(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected RemoteDeleteItem(RemoteDeleteItem obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            UnitType = obj.UnitType;
            Unit = obj.Unit;
            SubUnit = obj.SubUnit;
            Date = obj.Date;
            Flag = obj.Flag;
        }
        #endregion
    }
}
