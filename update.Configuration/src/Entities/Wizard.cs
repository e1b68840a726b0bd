using System;
using System.Xml;
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class Wizard.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [ConfigurationEntityAttribute("Wizard")]
    internal class Wizard : EntityBase
    {
        #region fields

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string HelpId {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string WizardStepName
        {
            get;
            set;
        }

        public int LabelTextGroupId
        {
            get;
            set;
        }

        public int LabelTextId
        {
            get;
            set;
        }

        public int InitialEventNo
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string AttributeListName
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="Wizard"/> class.
        /// </summary>
        public Wizard() {
            LabelTextGroupId = -1;
            LabelTextId = -1;
        }
        #region xml
        /// <summary>
        /// Gets the XML element name.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "Wizard"; }
        }

        /// <summary>
        /// Reads the XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case ("HelpId"):
                    if (reader.IsEmptyElement)
                    {
                        HelpId = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        HelpId = reader.ReadElementContentAsString();
                    }
                    break;
                case ("WizardStepName"):
                    if (reader.IsEmptyElement)
                    {
                        WizardStepName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        WizardStepName = reader.ReadElementContentAsString();
                    }
                    break;
                case ("LabelTextGroupId"):
                    if (reader.IsEmptyElement)
                    {
                        LabelTextGroupId = 0;
                        reader.Read();
                    }
                    else
                    {
                        LabelTextGroupId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("LabelTextId"):
                    if (reader.IsEmptyElement)
                    {
                        LabelTextId = 0;
                        reader.Read();
                    }
                    else
                    {
                        LabelTextId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("InitialEventNo"):
                    if (reader.IsEmptyElement)
                    {
                        InitialEventNo = 0;
                        reader.Read();
                    }
                    else
                    {
                        InitialEventNo = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("Description"):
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
                case ("AttributeListName"):
                    if (reader.IsEmptyElement)
                    {
                        AttributeListName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        AttributeListName = reader.ReadElementContentAsString();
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

            if (HelpId != null)
            {
                writer.WriteStartElement("HelpId");
                writer.WriteValue(HelpId);
                writer.WriteEndElement();
            }
            if (WizardStepName != null)
            {
                writer.WriteStartElement("WizardStepName");
                writer.WriteValue(WizardStepName);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("LabelTextGroupId");
            writer.WriteValue(LabelTextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("LabelTextId");
            writer.WriteValue(LabelTextId);
            writer.WriteEndElement();
            writer.WriteStartElement("InitialEventNo");
            writer.WriteValue(InitialEventNo);
            writer.WriteEndElement();
            if (Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
            }
            if (AttributeListName != null)
            {
                writer.WriteStartElement("AttributeListName");
                writer.WriteValue(AttributeListName);
                writer.WriteEndElement();
            }
        }
        #endregion
        #region clone
        /// <summary>
        /// Creates the clone.
        /// </summary>
        /// <returns>System.Object.</returns>
        protected override object CreateClone()
        {
            return new Wizard(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Wizard"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected Wizard(Wizard obj)
            : base(obj)
        {
            if (obj == null)
                throw (new ArgumentNullException("obj"));
            HelpId = obj.HelpId;
            WizardStepName = obj.WizardStepName;
            LabelTextGroupId = obj.LabelTextGroupId;
            LabelTextId = obj.LabelTextId;
            InitialEventNo = obj.InitialEventNo;
            Description = obj.Description;
            AttributeListName = obj.AttributeListName;
        }
        #endregion
    }
}
