namespace update.Configuration.Entities
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    #endregion

    /// <summary>
    /// The DefaultUserSetting entity as defined by the XmlEntityAttribute.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("DefaultUserSetting")]
    internal class DefaultUserSetting : EntityBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DefaultUserSetting()
        {
        }
        #endregion

        #region Public properties
        public string DataType { get; set; }
        
        public string ValueName { get; set; }
        
        public string Value { get; set; }
        #endregion

        #region Overridden methods
        protected override string XmlElementName
        {
            get { return "DefaultUserSetting"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "DataType":
                    if (reader.IsEmptyElement)
                    {
                        DataType = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        DataType = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "ValueName":
                    if (reader.IsEmptyElement)
                    {
                        ValueName = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        ValueName = reader.ReadElementContentAsString();
                    }
                    break;
                
                case "Value":
                    if (reader.IsEmptyElement)
                    {
                        Value = string.Empty;
                        reader.Read();
                    }
                    else		
                    {
                        Value = reader.ReadElementContentAsString();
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

            if (DataType != null)
            {
                writer.WriteStartElement("DataType");
                writer.WriteValue(DataType);
                writer.WriteEndElement();
            }

            if (ValueName != null)
            {
                writer.WriteStartElement("ValueName");
                writer.WriteValue(ValueName);
                writer.WriteEndElement();
            }

            if (Value != null)
            {
                writer.WriteStartElement("Value");
                writer.WriteValue(Value);
                writer.WriteEndElement();
            }
        }

        protected override object CreateClone()
        {
            return new DefaultUserSetting(this);
        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>		
        /// <param name="obj">The original object.</param>
        protected DefaultUserSetting(DefaultUserSetting obj)
            : base(obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            DataType = obj.DataType;
            ValueName = obj.ValueName;
            Value = obj.Value;
        }
        #endregion

        #region Properties
        public string Key
        {
            get { return FormatKey(DataType, ValueName); }
        }

        #endregion

        #region Static
        public static string FormatKey(string dataType, string valueName)
        {
            if (valueName == null)
                return dataType;
            
            return dataType+ ":" + valueName;
        }

        #endregion

        public override void OnPostRead()
        {
            base.OnPostRead();
            Name=DataType==null?ValueName:ValueName==null?DataType:DataType+":"+ValueName;
        }
    }
}
