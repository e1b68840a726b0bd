namespace update.Configuration.Entities
{
    using update.Configuration.Lib;

    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;

    /// <summary>
    /// Represents a legacy form.
    /// </summary>
    [GeneratedCode( "update.datamodel.codegenerator", "8.0" )]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("LegacyForm")]
    internal class LegacyForm : EntityBase
    {
        #region Constructors and Finalizer
        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyForm"/> class.
        /// </summary>
        public LegacyForm()
        {
            this.LabelTextGroupId = -1;
            this.LabelTextId = -1;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the NumberOfTabs.
        /// </summary>
        public int NumberOfTabs
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the FormType.
        /// </summary>
        public int FormType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the LabelTextGroupId.
        /// </summary>
        public int LabelTextGroupId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the LabelTextId.
        /// </summary>
        public int LabelTextId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the HookFunction.
        /// </summary>
        public string HookFunction
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the TextGroupName.
        /// </summary>
        public string TextGroupName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Width.
        /// </summary>
        public string Width
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Height.
        /// </summary>
        public string Height
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the AttributeListName.
        /// </summary>
        public string AttributeListName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Tabs.
        /// </summary>
        public IEntityCollection<LegacyFormTab> Tabs
        {
            get;
            set;
        }

        #endregion

        #region Explicit Interface Properties
        /// <summary>
        /// Gets the name of the XML element this entity is serialized to.
        /// </summary>
        protected override string XmlElementName
        {
            get
            {
                return "LegacyForm";
            }
        }
        #endregion

        #region Explicit Interface Methods

        /// <summary>
        /// Reads a property value with the specified name from the current <see cref="T:System.Xml.XmlReader"/> element.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> to use.</param>
        /// <remarks>
        /// <b>Implementors:</b> If you override this member and handle properties manually it is not required to call the base method for them.
        /// </remarks>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "NumberOfTabs":
                    if (reader.IsEmptyElement)
                    {
                        this.NumberOfTabs = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.NumberOfTabs = reader.ReadElementContentAsInt();
                    }
                    break;

                case "FormType":
                    if (reader.IsEmptyElement)
                    {
                        this.FormType = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.FormType = reader.ReadElementContentAsInt();
                    }
                    break;

                case "Description":
                    if (reader.IsEmptyElement)
                    {
                        this.Description = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Description = reader.ReadElementContentAsString();
                    }
                    break;

                case "LabelTextGroupId":
                    if (reader.IsEmptyElement)
                    {
                        this.LabelTextGroupId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.LabelTextGroupId = reader.ReadElementContentAsInt();
                    }
                    break;

                case "LabelTextId":
                    if (reader.IsEmptyElement)
                    {
                        this.LabelTextId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.LabelTextId = reader.ReadElementContentAsInt();
                    }
                    break;

                case "HookFunction":
                    if (reader.IsEmptyElement)
                    {
                        this.HookFunction = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.HookFunction = reader.ReadElementContentAsString();
                    }
                    break;

                case "TextGroupName":
                    if (reader.IsEmptyElement)
                    {
                        this.TextGroupName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.TextGroupName = reader.ReadElementContentAsString();
                    }
                    break;

                case "Width":
                    if (reader.IsEmptyElement)
                    {
                        this.Width = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Width = reader.ReadElementContentAsString();
                    }
                    break;

                case "Height":
                    if (reader.IsEmptyElement)
                    {
                        this.Height = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Height = reader.ReadElementContentAsString();
                    }
                    break;

                case "AttributeListName":
                    if (reader.IsEmptyElement)
                    {
                        this.AttributeListName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.AttributeListName = reader.ReadElementContentAsString();
                    }
                    break;

                case "LegacyFormTabCollection":
                    if (this.Tabs == null)
                    {
                        this.Tabs = EntityCollection.Create<LegacyFormTab>();
                    }
                    EntityXmlTools.Read<LegacyFormTab>(reader, this.Tabs);
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes all properties of the current entity to the specified <see cref="T:System.Xml.XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> to use.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("NumberOfTabs");
            writer.WriteValue(this.NumberOfTabs);
            writer.WriteEndElement();

            writer.WriteStartElement("FormType");
            writer.WriteValue(this.FormType);
            writer.WriteEndElement();

            if (this.Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(this.Description);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("LabelTextGroupId");
            writer.WriteValue(this.LabelTextGroupId);
            writer.WriteEndElement();

            writer.WriteStartElement("LabelTextId");
            writer.WriteValue(this.LabelTextId);
            writer.WriteEndElement();

            if (this.HookFunction != null)
            {
                writer.WriteStartElement("HookFunction");
                writer.WriteValue(this.HookFunction);
                writer.WriteEndElement();
            }

            if (this.TextGroupName != null)
            {
                writer.WriteStartElement("TextGroupName");
                writer.WriteValue(this.TextGroupName);
                writer.WriteEndElement();
            }

            if (this.Width != null)
            {
                writer.WriteStartElement("Width");
                writer.WriteValue(this.Width);
                writer.WriteEndElement();
            }

            if (this.Height != null)
            {
                writer.WriteStartElement("Height");
                writer.WriteValue(this.Height);
                writer.WriteEndElement();
            }

            if (this.AttributeListName != null)
            {
                writer.WriteStartElement("AttributeListName");
                writer.WriteValue(this.AttributeListName);
                writer.WriteEndElement();
            }

            EntityXmlTools.Write<LegacyFormTab>(writer, this.Tabs);
        }

        /// <summary>
        /// When overridden, return a shallow copy of the the current <see cref="T:update.Lib.Contracts.ICloneable"/>.
        /// </summary>
        /// <returns>A shallow copy of the current <see cref="T:update.Lib.Contracts.ICloneable"/>.</returns>
        protected override object CreateClone()
        {
            return new LegacyForm(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyForm"/> class.
        /// </summary>
        /// <param name="obj">The object to clone from.</param>
        /// <exception cref="System.ArgumentNullException">If <c>obj</c> is <c>null</c>.</exception>
        protected LegacyForm(LegacyForm obj)
 			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			this.NumberOfTabs = obj.NumberOfTabs;
			this.FormType = obj.FormType;
			this.Description = obj.Description;
			this.LabelTextGroupId = obj.LabelTextGroupId;
			this.LabelTextId = obj.LabelTextId;
			this.HookFunction = obj.HookFunction;
			this.TextGroupName = obj.TextGroupName;
			this.Width = obj.Width;
			this.Height = obj.Height;
			this.AttributeListName = obj.AttributeListName;

			if (obj.Tabs != null)
			{
				this.Tabs = (IEntityCollection<LegacyFormTab>)obj.Tabs.Clone();
			}
		}

        #endregion
    }
}
