using System;
using update.Lib.Contracts;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class ActionTemplateArgument.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [ConfigurationEntityAttribute("ActionTemplateArgument")]
    internal class ActionTemplateArgument : EntityBase
    {
        #region fields

        public int ActionTemplateId {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string ArgumentName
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

        public int ArgumentTypeId
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string DefaultValue
        {
            get;
            set;
        }

        /// <summary>
        /// It is null if you add a new row to the database and have not set a value yet.
        /// </summary>
        public string AdditionalArgumentName
        {
            get;
            set;
        }

        public int SortOrder
        {
            get;
            set;
        }

        public int ArgumentDirection
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionTemplateArgument"/> class.
        /// </summary>
        public ActionTemplateArgument() {
            ArgumentDirection = 1;
        }

        [Volatile]
        public override int VerticalId
        {
            get
            {
                return base.VerticalId;
            }
            set
            {
                base.VerticalId = value;
            }
        }

        public const int PageArgumentTypeFixed = 4;

        #region xml
        /// <summary>
        /// Gets the XML element name.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "ActionTemplateArgument"; }
        }

        /// <summary>
        /// Reads the XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case ("ActionTemplateId"):
                    if (reader.IsEmptyElement)
                    {
                        ActionTemplateId = 0;
                        reader.Read();
                    }
                    else
                    {
                        ActionTemplateId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("ArgumentName"):
                    if (reader.IsEmptyElement)
                    {
                        ArgumentName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        ArgumentName = reader.ReadElementContentAsString();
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
                case ("ArgumentTypeId"):
                    if (reader.IsEmptyElement)
                    {
                        ArgumentTypeId = 0;
                        reader.Read();
                    }
                    else
                    {
                        ArgumentTypeId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("DefaultValue"):
                    if (reader.IsEmptyElement)
                    {
                        DefaultValue = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        DefaultValue = reader.ReadElementContentAsString();
                    }
                    break;
                case ("AdditionalArgumentName"):
                    if (reader.IsEmptyElement)
                    {
                        AdditionalArgumentName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        AdditionalArgumentName = reader.ReadElementContentAsString();
                    }
                    break;
                case ("SortOrder"):
                    if (reader.IsEmptyElement)
                    {
                        SortOrder = 0;
                        reader.Read();
                    }
                    else
                    {
                        SortOrder = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("ArgumentDirection"):
                    if (reader.IsEmptyElement)
                    {
                        ArgumentDirection = 0;
                        reader.Read();
                    }
                    else
                    {
                        ArgumentDirection = reader.ReadElementContentAsInt();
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

            writer.WriteStartElement("ActionTemplateId");
            writer.WriteValue(ActionTemplateId);
            writer.WriteEndElement();
            if (ArgumentName != null)
            {
                writer.WriteStartElement("ArgumentName");
                writer.WriteValue(ArgumentName);
                writer.WriteEndElement();
            }
            if (Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("ArgumentTypeId");
            writer.WriteValue(ArgumentTypeId);
            writer.WriteEndElement();
            if (DefaultValue != null)
            {
                writer.WriteStartElement("DefaultValue");
                writer.WriteValue(DefaultValue);
                writer.WriteEndElement();
            }
            if (AdditionalArgumentName != null)
            {
                writer.WriteStartElement("AdditionalArgumentName");
                writer.WriteValue(AdditionalArgumentName);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("SortOrder");
            writer.WriteValue(SortOrder);
            writer.WriteEndElement();
            writer.WriteStartElement("ArgumentDirection");
            writer.WriteValue(ArgumentDirection);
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
            return new ActionTemplateArgument(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionTemplateArgument"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected ActionTemplateArgument(ActionTemplateArgument obj)
            : base(obj)
        {
            if (obj == null)
                throw (new ArgumentNullException("obj"));
            ActionTemplateId = obj.ActionTemplateId;
            ArgumentName = obj.ArgumentName;
            Description = obj.Description;
            ArgumentTypeId = obj.ArgumentTypeId;
            DefaultValue = obj.DefaultValue;
            AdditionalArgumentName = obj.AdditionalArgumentName;
            SortOrder = obj.SortOrder;
            ArgumentDirection = obj.ArgumentDirection;
        }
        #endregion
    }
}
