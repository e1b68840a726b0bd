namespace update.Configuration.Entities
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using update.Configuration.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;

    /// <summary>
    /// Represents the text group text entity
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [ConfigurationEntity("TextGroupText")]
    internal class TextGroupText : EntityBase
    {
        #region Fields

        private readonly List<string> _texts = new List<string>();

        #endregion
        #region Constructors and Finalizer

        /// <summary>
        /// Initializes a new instance of the <see cref="TextGroupText"/> class.
        /// </summary>
        public TextGroupText()
        {
            Index = -1;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the VerticalId.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the Meaning.
        /// </summary>
        public string Meaning
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DefaultText.
        /// </summary>
        public string DefaultText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the IsSealed.
        /// </summary>
        public bool IsSealed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the TextGroupId.
        /// </summary>
        public int TextGroupId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Index.
        /// </summary>
        public int Index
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
                return "TextGroupText";
            }
        }

        #endregion
        #region Public Methods and Operators

        public string GetTextForLanguage(int languageId)
        {
            return GetTextForLanguage(languageId, new int[] { });
        }

        public string GetTextForLanguage(int languageId, IEnumerable<int> fallbackLanguageIds)
        {
            string text = null;
            if (languageId >= 0 && languageId < _texts.Count)
            {
                text = _texts[languageId];
            }

            if (text != null)
            {
                return text;
            }

            foreach (int id in fallbackLanguageIds)
            {
                if (id >= 0 && id < _texts.Count)
                {
                    text = _texts[id];
                }

                if (text != null)
                {
                    return text;
                }
            }

            return this.DefaultText; 
        }

        [NotNull]
        public IEnumerable<Tuple<int, string>> LanguageTexts
        {
            get
            {
                for (int i = 0; i < _texts.Count; i++)
                {
                    if (_texts[i] != null)
                    {
                        yield return new Tuple<int, string>(i, _texts[i]);
                    }
                }
            }
        }

        public void SetTextForLanguage(int languageId, string text)
        {
            if (languageId < 0)
            {
                this.DefaultText = text;
                return;
            }

            this.AssertCapacity(languageId + 1);

            _texts[languageId] = text;
        }

        public bool ContainsLanguage(int languageId)
        {
            return languageId >= 0 && languageId < _texts.Count && _texts[languageId] != null;
        }

        public void ClearLanguageTexts()
        {
            _texts.Clear();
        }

        public bool HasLanguageTexts()
        {
            return _texts.Count > 0;
        }

        protected override void OnReadXmlElement(XmlReader reader)
        {
            // LanguageTexts must be read manually because of the custom format
            if (reader.LocalName == "LanguageText")
            {
                int languageId = -1;
                string text = null;

                bool isEmpty = reader.IsEmptyElement;

                if (reader.MoveToAttribute("LanguageId"))
                {
                    languageId = reader.ReadContentAsInt();
                }

                if (!isEmpty)
                {
                    text = reader.ReadElementString();
                }
                else
                {
                    reader.Skip();
                }

                if (languageId >= 0)
                {
                    this.SetTextForLanguage(languageId, LegacyTools.ConvertPlaceholders(text));
                }
            }
            else
            {
                base.OnReadXmlElement(reader);
            }
        }

        protected override void OnWriteXmlElements(XmlWriter writer)
        {
            // LanguageTexts must be written manually because of the custom format
            int languageId = 0;
            foreach (string text in _texts)
            {
                if (text != null)
                {
                    writer.WriteStartElement("LanguageText");
                    writer.WriteAttributeString("LanguageId", languageId.ToString());
                    writer.WriteString(text);
                    writer.WriteEndElement();
                }

                languageId++;
            }
        }

        protected override void OnPostCreateClone(object clonedObject)
        {
            var clone = (TextGroupText)clonedObject;

            clone._texts.Clear();
            clone._texts.AddRange(_texts);
        }

        #endregion

        #region Methods

        private void AssertCapacity(int capacity)
        {
            while (_texts.Count < capacity)
            {
                _texts.Add(null);
            }
        }

        #endregion
        #region Object Overrides

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format( "{0}, TextGroupId: {1}, DefaultText: {2}, Meaning: {3}",new Object[]{base.ToString(), this.TextGroupId, this.DefaultText, this.Meaning});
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
                case "Meaning":
                    if (reader.IsEmptyElement)
                    {
                        this.Meaning = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Meaning = reader.ReadElementContentAsString();
                    }
                    break;

                case "DefaultText":
                    if (reader.IsEmptyElement)
                    {
                        this.DefaultText = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.DefaultText = reader.ReadElementContentAsString();
                    }
                    break;

                case "IsSealed":
                    if (reader.IsEmptyElement)
                    {
                        this.IsSealed = false;
                        reader.Read();
                    }
                    else
                    {
                        this.IsSealed = reader.ReadElementContentAsBoolean();
                    }
                    break;

                case "TextGroupId":
                    if (reader.IsEmptyElement)
                    {
                        this.TextGroupId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.TextGroupId = reader.ReadElementContentAsInt();
                    }
                    break;

                case "Index":
                    if (reader.IsEmptyElement)
                    {
                        this.Index = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.Index = reader.ReadElementContentAsInt();
                    }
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

            if (this.Meaning != null)
            {
                writer.WriteStartElement("Meaning");
                writer.WriteValue(this.Meaning);
                writer.WriteEndElement();
            }

            if (this.DefaultText != null)
            {
                writer.WriteStartElement("DefaultText");
                writer.WriteValue(this.DefaultText);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("IsSealed");
            writer.WriteValue(this.IsSealed);
            writer.WriteEndElement();

            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(this.TextGroupId);
            writer.WriteEndElement();

            writer.WriteStartElement("Index");
            writer.WriteValue(this.Index);
            writer.WriteEndElement();
        }

        /// <summary>
        /// When overridden, return a shallow copy of the the current <see cref="T:update.Lib.Contracts.ICloneable"/>.
        /// </summary>
        /// <returns>A shallow copy of the current <see cref="T:update.Lib.Contracts.ICloneable"/>.</returns>
        protected override object CreateClone()
        {
            return new TextGroupText(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextGroupText"/> class.
        /// </summary>
        /// <param name="obj">The object to clone from.</param>
        /// <exception cref="System.ArgumentNullException">If <c>obj</c> is <c>null</c>.</exception>
        protected TextGroupText(TextGroupText obj)
 			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			this.Meaning = obj.Meaning;
			this.DefaultText = obj.DefaultText;
			this.IsSealed = obj.IsSealed;
			this.TextGroupId = obj.TextGroupId;
			this.Index = obj.Index;
		}

        #endregion
    }
}
