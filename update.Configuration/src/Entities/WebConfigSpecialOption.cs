using System;
using System.Xml;
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class WebConfigSpecialOption.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [ConfigurationEntityAttribute("WebConfigSpecialOption")]
    internal class WebConfigSpecialOption : EntityBase, IWebConfigOption
    {
        #region fields

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string Text {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        public int TextGroupId
        {
            get;
            set;
        }

        public int TextId
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="WebConfigSpecialOption"/> class.
        /// </summary>
        public WebConfigSpecialOption()
        {
            TextGroupId = -1;
            TextId = -1;
        }

        #region xml
        /// <summary>
        /// Gets the XML element name.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "WebConfigSpecialOption"; }
        }

        /// <summary>
        /// Reads the XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case ("Text"):
                    if (reader.IsEmptyElement)
                    {
                        Text = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        Text = reader.ReadElementContentAsString();
                    }
                    break;
                case ("Value"):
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
                case ("TextGroupId"):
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
                case ("TextId"):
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
                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the XML elements.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            if (Text != null)
            {
                writer.WriteStartElement("Text");
                writer.WriteValue(Text);
                writer.WriteEndElement();
            }
            if (Value != null)
            {
                writer.WriteStartElement("Value");
                writer.WriteValue(Value);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(TextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextId");
            writer.WriteValue(TextId);
            writer.WriteEndElement();
        }
        #endregion
        #region clone
        /// <summary>
        /// Creates the clone.
        /// </summary>
        /// <returns>System.Object.</returns>
        protected override object CreateClone()
        {
            return new WebConfigSpecialOption(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebConfigSpecialOption"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected WebConfigSpecialOption(WebConfigSpecialOption obj)
            : base(obj)
        {
            if (obj == null)
                throw (new ArgumentNullException("obj"));
            Text = obj.Text;
            Value = obj.Value;
            TextGroupId = obj.TextGroupId;
            TextId = obj.TextId;
        }
        #endregion
    }
}
