namespace update.Configuration.Entities
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using update.Configuration.Contracts;
    using System.Linq;

    /// <summary>
    /// Represents the text group entity
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("TextGroup")]
    internal class TextGroup : EntityBase, IBuildableWithConfig
    {

        #region Fields

        private readonly TextGroupTextCollection _texts = new TextGroupTextCollection();

        #endregion

        #region Constructors and Finalizer
        /// <summary>
        /// Initializes a new instance of the <see cref="TextGroup"/> class.
        /// </summary>
        public TextGroup()
        {
        }
        #endregion

        #region Public Properties

        public TextGroupTextCollection Texts
        {
            get
            {
                return _texts;
            }
        }

        public int NumberOfTexts
        {
            get
            {
                return _texts.Count;
            }
        }

        /// <summary>
        /// Gets or sets the SingleDimension.
        /// </summary>
        public int SingleDimension
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SingleDimensionName.
        /// </summary>
        public string SingleDimensionName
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

        #endregion

        #region Explicit Interface Properties
        /// <summary>
        /// Gets the name of the XML element this entity is serialized to.
        /// </summary>
        protected override string XmlElementName
        {
            get
            {
                return "TextGroup";
            }
        }
        #endregion
        #region Public Methods and Operators

        public TextGroupText TryGetText(int textId)
        {
            if( textId >= 0 && textId < _texts.Count )
            {
                return this.Texts[textId];
            }

            return null; 
        }
        public void Build(IConfiguration config)
        {
            this.ConfigId = config.Id;
        }

        public TextGroupText TryGetTextByMeaning(string meaning)
        {
            return this.Texts.FirstOrDefault(text => text.Meaning == meaning);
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
                case "SingleDimension":
                    if (reader.IsEmptyElement)
                    {
                        this.SingleDimension = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.SingleDimension = reader.ReadElementContentAsInt();
                    }
                    break;

                case "SingleDimensionName":
                    if (reader.IsEmptyElement)
                    {
                        this.SingleDimensionName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.SingleDimensionName = reader.ReadElementContentAsString();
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

                case "TextGroupTextCollection":
                    EntityXmlTools.Read<TextGroupText>(reader, this.Texts);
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

            writer.WriteStartElement("SingleDimension");
            writer.WriteValue(this.SingleDimension);
            writer.WriteEndElement();

            if (this.SingleDimensionName != null)
            {
                writer.WriteStartElement("SingleDimensionName");
                writer.WriteValue(this.SingleDimensionName);
                writer.WriteEndElement();
            }

            if (this.Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(this.Description);
                writer.WriteEndElement();
            }

            EntityXmlTools.Write(writer, this.Texts);
        }

        /// <summary>
        /// When overridden, return a shallow copy of the the current <see cref="T:update.Lib.Contracts.ICloneable"/>.
        /// </summary>
        /// <returns>A shallow copy of the current <see cref="T:update.Lib.Contracts.ICloneable"/>.</returns>
        protected override object CreateClone()
        {
            return new TextGroup(this);
        }

        protected override void OnPostCreateClone(object clonedObject)
        {
            var clone = (TextGroup) clonedObject;

            clone.Texts.CloneFrom(Texts);

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextGroup"/> class.
        /// </summary>
        /// <param name="obj">The object to clone from.</param>
        /// <exception cref="System.ArgumentNullException">If <c>obj</c> is <c>null</c>.</exception>
        protected TextGroup(TextGroup obj)
 			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			this.SingleDimension = obj.SingleDimension;
			this.SingleDimensionName = obj.SingleDimensionName;
			this.Description = obj.Description;
		}

        #endregion
    }
}
