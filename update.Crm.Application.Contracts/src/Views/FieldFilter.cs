using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Defines a list filter to use when querying the database.
    /// </summary>

    public class FieldFilter: IXmlSerializable
    {
        /// <summary>
        /// -1 means no field or link ID was read from the XML.
        /// </summary>
        private int _fieldId = -1, _linkId = -1;


        /// <summary>
        /// Gets or sets a value indicating whether the value should have a wildcard
        /// added before, after or before and after the value.
        /// </summary>
        /// <value>The wildcard.</value>
        public WildcardMode Wildcard { get; set; }

        /// <summary>
        /// Gets or sets the compare operator.
        /// </summary>
        /// <value>The compare operator.</value>
        public string CompareOperator { get; set; }

        /// <summary>
        /// Gets or sets the info area id.
        /// </summary>
        /// <value>The info area id.</value>
        public string InfoAreaId { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the field id.
        /// </summary>
        /// <value>The field id.</value>
        public int FieldId
        {
            get
            {
                return _fieldId;
            }
            set
            {
                _fieldId = value;
            }
        }

        /// <summary>
        /// Gets or sets the link id. This is really a field id, but it's used for links instead.
        /// </summary>
        /// <value>The link id.</value>
        public int LinkId
        {
            get
            {
                return _linkId;
            }
            set
            {
                _linkId = value;
            }
        }
				/// <summary>
				/// A simple ToString override.
				/// </summary>
        public override string ToString()
        {
					return string.Format(CultureInfo.CurrentCulture, @"InfoAreaId: {0}, FieldId: {1}, CompareOperator: {2}, Value: {3}",
						InfoAreaId, _fieldId, CompareOperator, Value);
        }

        /// <summary>
        /// This method is reserved and should not be used.When implementing 
        /// the IXmlSerializable interface, you should return null (Nothing in 
        /// Visual Basic) from this method, and instead, if specifying a custom schema
        /// is required, apply the <see cref="XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="XmlSchema"/> that describes the XML representation of the object
        /// that is produced by the <see cref="IXmlSerializable.WriteXml"/>
        /// method and consumed by the <see cref="IXmlSerializable.ReadXml"/>
        /// method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream 
        /// from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // An empty element has no end tag, so it is skipped whole; calling ReadStartElement
            // here would misread the stream.
            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }
            reader.ReadStartElement();
            while (reader.IsStartElement())
            {
                switch (reader.LocalName)
                {
                    // Older element names map to the same properties as the newer ones.
                    case "InfoArea":
                    case "InfoAreaId":
                        InfoAreaId = reader.ReadElementString();
                        break;
                    case "FieldIndex":
                    case "FieldId":
                        _fieldId = XmlConvert.ToInt32(reader.ReadElementString());
                        break;
                    case "CompareOperator":
                        CompareOperator = reader.ReadElementString();
                        break;
                    case "Value":
                        Value = reader.ReadElementString();
                        break;
                    case "AutoWildcard":
                        // AutoWildcard and AutoWildcardEnclose overwrite each other, so the
                        // element read last wins; false sets None.
                        Wildcard = (XmlConvert.ToBoolean(reader.ReadElementString()) ? WildcardMode.Right : WildcardMode.None);
                        break;
                    case "AutoWildcardEnclose":
                        Wildcard = (XmlConvert.ToBoolean(reader.ReadElementString()) ? WildcardMode.Enclose : WildcardMode.None);
                        break;
                    case "Wildcard":
                        // Enum.Parse throws on an unknown name, and XmlConvert throws on malformed
                        // numbers or booleans.
                        Wildcard = (WildcardMode)Enum.Parse(typeof(WildcardMode), reader.ReadElementString());
                        break;
                    case "LinkId":
                        _linkId = XmlConvert.ToInt32(reader.ReadElementString());
                        break;
                    default:
                        // Unknown elements are skipped so unrecognised XML does not break reading.
                        reader.Skip();
                        break;
                }
            }
            // Consumes the closing tag so the outer reader continues at the next sibling.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writing the XML representation is not supported.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which 
        /// the object would be serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
          // Filters can only be read from XML; writing always throws.
          throw new NotSupportedException();
        }
    }
}
