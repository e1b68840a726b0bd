using System;
using System.Linq;
using System.Xml;
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class WizardStepCondition.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [ConfigurationEntityAttribute("WizardStepCondition")]
    internal class WizardStepCondition : EntityBase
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

        public int ActionId
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public IEntityCollection<WizardStepConditionNode> Nodes
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepCondition"/> class.
        /// </summary>
        public WizardStepCondition() { }

        #region xml
        /// <summary>
        /// Gets the XML element name.
        /// </summary>
        /// <value>The XML element name.</value>
        protected override string XmlElementName {
            get { return "WizardStepCondition"; }
        }


        /// <summary>
        /// This method is called when reading one xml-element from the provided reader. It is this way because EntityCollection have to form it's own XmlReader in order to read one type only.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader) {
            switch (reader.Name) {
                case ("WizardStepId"):
                    if (reader.IsEmptyElement) {
                        WizardStepId = 0;
                        reader.Read();
                    }
                    else {
                        WizardStepId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("WizardStepConditionId"):
                    if (reader.IsEmptyElement) {
                        WizardStepConditionId = 0;
                        reader.Read();
                    }
                    else {
                        WizardStepConditionId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("ActionId"):
                    if (reader.IsEmptyElement) {
                        ActionId = 0;
                        reader.Read();
                    }
                    else {
                        ActionId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("Description"):
                    if (reader.IsEmptyElement) {
                        Description = string.Empty;
                        reader.Read();
                    }
                    else {
                        Description = reader.ReadElementContentAsString();
                    }
                    break;
                case ("WizardStepConditionNodeCollection"):
                    if (Nodes == null) Nodes = EntityCollection.Create<WizardStepConditionNode>();
                    EntityXmlTools.Read(reader, Nodes);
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
        protected override void WriteXmlElements(XmlWriter writer) {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("WizardStepId");
            writer.WriteValue(WizardStepId);
            writer.WriteEndElement();
            writer.WriteStartElement("WizardStepConditionId");
            writer.WriteValue(WizardStepConditionId);
            writer.WriteEndElement();
            writer.WriteStartElement("ActionId");
            writer.WriteValue(ActionId);
            writer.WriteEndElement();
            if (Description != null) {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
            }
            EntityXmlTools.Write(writer, Nodes);
        }
        #endregion
        #region clone
        /// <summary>
        /// Creates the clone.
        /// </summary>
        /// <returns>System.Object.</returns>
        protected override object CreateClone() {
            return new WizardStepCondition(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepCondition"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected WizardStepCondition(WizardStepCondition obj) : base(obj) {
            if (obj == null)
                throw (new ArgumentNullException("obj"));
            WizardStepId = obj.WizardStepId;
            WizardStepConditionId = obj.WizardStepConditionId;
            ActionId = obj.ActionId;
            Description = obj.Description;
            if (obj.Nodes != null)
                Nodes = (IEntityCollection<WizardStepConditionNode>)obj.Nodes.Clone();
        }
        #endregion
    }
}
