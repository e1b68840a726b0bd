using System;
using System.Xml;
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class WizardStepConditionNode.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [ConfigurationEntityAttribute("WizardStepConditionNode")]
    internal class WizardStepConditionNode : EntityBase
    {
        #region fields

        public int WizardStepId {
            get;
            set;
        }

        public int WizardStepConditionId
        {
            get;
            set;
        }

        public int WizardStepConditionNodeId
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string ConditionType
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string VariableName
        {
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

        public int LeftChildWizardConditionNodeId
        {
            get;
            set;
        }

        public int RightChildWizardConditionNodeId
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string ComparsionOperator
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepConditionNode"/> class.
        /// </summary>
        public WizardStepConditionNode() {
            LeftChildWizardConditionNodeId = -1;
            RightChildWizardConditionNodeId = -1;
        }
        #region xml
        /// <summary>
        /// Gets the XML element name.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "WizardStepConditionNode"; }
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
                case ("WizardStepConditionId"):
                    if (reader.IsEmptyElement)
                    {
                        WizardStepConditionId = 0;
                        reader.Read();
                    }
                    else
                    {
                        WizardStepConditionId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("WizardStepConditionNodeId"):
                    if (reader.IsEmptyElement)
                    {
                        WizardStepConditionNodeId = 0;
                        reader.Read();
                    }
                    else
                    {
                        WizardStepConditionNodeId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("ConditionType"):
                    if (reader.IsEmptyElement)
                    {
                        ConditionType = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        ConditionType = reader.ReadElementContentAsString();
                    }
                    break;
                case ("VariableName"):
                    if (reader.IsEmptyElement)
                    {
                        VariableName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        VariableName = reader.ReadElementContentAsString();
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
                case ("LeftChildWizardConditionNodeId"):
                    if (reader.IsEmptyElement)
                    {
                        LeftChildWizardConditionNodeId = 0;
                        reader.Read();
                    }
                    else
                    {
                        LeftChildWizardConditionNodeId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("RightChildWizardConditionNodeId"):
                    if (reader.IsEmptyElement)
                    {
                        RightChildWizardConditionNodeId = 0;
                        reader.Read();
                    }
                    else
                    {
                        RightChildWizardConditionNodeId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("ComparsionOperator"):
                    if (reader.IsEmptyElement)
                    {
                        ComparsionOperator = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        ComparsionOperator = reader.ReadElementContentAsString();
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
            writer.WriteStartElement("WizardStepConditionId");
            writer.WriteValue(WizardStepConditionId);
            writer.WriteEndElement();
            writer.WriteStartElement("WizardStepConditionNodeId");
            writer.WriteValue(WizardStepConditionNodeId);
            writer.WriteEndElement();
            if (ConditionType != null)
            {
                writer.WriteStartElement("ConditionType");
                writer.WriteValue(ConditionType);
                writer.WriteEndElement();
            }
            if (VariableName != null)
            {
                writer.WriteStartElement("VariableName");
                writer.WriteValue(VariableName);
                writer.WriteEndElement();
            }
            if (Value != null)
            {
                writer.WriteStartElement("Value");
                writer.WriteValue(Value);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("LeftChildWizardConditionNodeId");
            writer.WriteValue(LeftChildWizardConditionNodeId);
            writer.WriteEndElement();
            writer.WriteStartElement("RightChildWizardConditionNodeId");
            writer.WriteValue(RightChildWizardConditionNodeId);
            writer.WriteEndElement();
            if (ComparsionOperator != null)
            {
                writer.WriteStartElement("ComparsionOperator");
                writer.WriteValue(ComparsionOperator);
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
            return new WizardStepConditionNode(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepConditionNode"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected WizardStepConditionNode(WizardStepConditionNode obj)
            : base(obj)
        {
            if (obj == null)
                throw (new ArgumentNullException("obj"));
            WizardStepId = obj.WizardStepId;
            WizardStepConditionId = obj.WizardStepConditionId;
            WizardStepConditionNodeId = obj.WizardStepConditionNodeId;
            ConditionType = obj.ConditionType;
            VariableName = obj.VariableName;
            Value = obj.Value;
            LeftChildWizardConditionNodeId = obj.LeftChildWizardConditionNodeId;
            RightChildWizardConditionNodeId = obj.RightChildWizardConditionNodeId;
            ComparsionOperator = obj.ComparsionOperator;
        }
        #endregion
    }
}
