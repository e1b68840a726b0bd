using System;
using System.Xml;
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class WizardStepArgumentType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [ConfigurationEntityAttribute("WizardStepArgumentType")]
    internal class WizardStepArgumentType : EntityBase
    {
        #region fields

        public int WizardStepId {
            get;
            set;
        }

        public int WizardArgumentId
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        public bool IsArray
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepArgumentType"/> class.
        /// </summary>
        public WizardStepArgumentType() { }

        #region xml
        /// <summary>
        /// Gets the XML element name.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "WizardStepArgumentType"; }
        }

        /// <summary>
        /// Reads the XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case ("WizardStepId"):
                    if (reader.IsEmptyElement)
                    {
                        WizardStepId = 0;
                        reader.Read();
                    }
                    else
                    {
                        WizardStepId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("WizardArgumentId"):
                    if (reader.IsEmptyElement)
                    {
                        WizardArgumentId = 0;
                        reader.Read();
                    }
                    else
                    {
                        WizardArgumentId = reader.ReadElementContentAsInt();
                    }
                    break;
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
                case ("IsArray"):
                    if (reader.IsEmptyElement)
                    {
                        IsArray = false;
                        reader.Read();
                    }
                    else
                    {
                        IsArray = reader.ReadElementContentAsBoolean();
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

            writer.WriteStartElement("WizardStepId");
            writer.WriteValue(WizardStepId);
            writer.WriteEndElement();
            writer.WriteStartElement("WizardArgumentId");
            writer.WriteValue(WizardArgumentId);
            writer.WriteEndElement();
            if (Text != null)
            {
                writer.WriteStartElement("Text");
                writer.WriteValue(Text);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("IsArray");
            writer.WriteValue(IsArray);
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
            return new WizardStepArgumentType(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepArgumentType"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected WizardStepArgumentType(WizardStepArgumentType obj)
            : base(obj)
        {
            if (obj == null)
                throw (new ArgumentNullException("obj"));
            WizardStepId = obj.WizardStepId;
            WizardArgumentId = obj.WizardArgumentId;
            Text = obj.Text;
            IsArray = obj.IsArray;
        }
        #endregion
    }
}
