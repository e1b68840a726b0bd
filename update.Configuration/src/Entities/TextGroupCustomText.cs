using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database TextGroupCustomText row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverageAttribute]
    [ConfigurationEntity("TextGroupCustomText")]
    internal class TextGroupCustomText : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the TextGroupCustomText class.
        /// </summary>
        public TextGroupCustomText()
        {
        }

        #endregion Initialization

        #region Properties

        #region Table Columns

        /// <summary>
        /// Gets or sets the TextId.
        /// </summary>
        public int TextId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the LanguageId.
        /// </summary>
        public int LanguageId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Text.
        /// </summary>
        public string Text
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Meaning.
        /// </summary>
        public string Meaning
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the IsSealed.
        /// </summary>
        public int IsSealed
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the TextGroupId.
        /// </summary>
        public int TextGroupId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Index.
        /// </summary>
        public int Index
        {
            get; set;
        }

        #endregion Table Columns

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the TextGroupCustomText entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "TextGroupCustomText"; }
        }

        #endregion Constants

        #region Xml serializing

        /// <summary>
        /// Invoked when child xml element is detected.
        /// </summary>
        /// <param name="reader">Xml reader positioned at the enclosed xml element.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "TextId":
                    if (reader.IsEmptyElement) { TextId = 0; reader.Read(); }
                    else TextId = reader.ReadElementContentAsInt();
                    break;
                case "LanguageId":
                    if (reader.IsEmptyElement) { LanguageId = 0; reader.Read(); }
                    else LanguageId = reader.ReadElementContentAsInt();
                    break;
                case "Text":
                    if (reader.IsEmptyElement) { Text = string.Empty; reader.Read(); }
                    else Text = reader.ReadElementContentAsString();
                    break;
                case "Meaning":
                    if (reader.IsEmptyElement) { Meaning = string.Empty; reader.Read(); }
                    else Meaning = reader.ReadElementContentAsString();
                    break;
                case "IsSealed":
                    if (reader.IsEmptyElement) { IsSealed = 0; reader.Read(); }
                    else IsSealed = reader.ReadElementContentAsInt();
                    break;
                case "TextGroupId":
                    if (reader.IsEmptyElement) { TextGroupId = 0; reader.Read(); }
                    else TextGroupId = reader.ReadElementContentAsInt();
                    break;
                case "Index":
                    if (reader.IsEmptyElement) { Index = 0; reader.Read(); }
                    else Index = reader.ReadElementContentAsInt();
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the TextGroupCustomText properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("TextId");
            writer.WriteValue(TextId);
            writer.WriteEndElement();
            writer.WriteStartElement("LanguageId");
            writer.WriteValue(LanguageId);
            writer.WriteEndElement();
            if (Text != null) { writer.WriteStartElement("Text"); writer.WriteValue(Text); writer.WriteEndElement(); }
            if (Meaning != null) { writer.WriteStartElement("Meaning"); writer.WriteValue(Meaning); writer.WriteEndElement(); }
            writer.WriteStartElement("IsSealed");
            writer.WriteValue(IsSealed);
            writer.WriteEndElement();
            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(TextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("Index");
            writer.WriteValue(Index);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new TextGroupCustomText(this);
        }

        protected TextGroupCustomText(TextGroupCustomText obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            TextId = obj.TextId;
            LanguageId = obj.LanguageId;
            Text = obj.Text;
            Meaning = obj.Meaning;
            IsSealed = obj.IsSealed;
            TextGroupId = obj.TextGroupId;
            Index = obj.Index;
        }

        #endregion Xml serializing

    }
}
