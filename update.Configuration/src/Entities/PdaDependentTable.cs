using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Represents a database PdaDependentTable row.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverageAttribute]
    [ConfigurationEntity("PdaDependentTable")]
    internal class PdaDependentTable : EntityBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the PdaDependentTable class.
        /// </summary>
        public PdaDependentTable()
        {
        }

        #endregion Initialization

        #region Properties

        #region Table Columns

        /// <summary>
        /// Gets or sets the PdaTableId.
        /// </summary>
        public int PdaTableId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the DependentTableId.
        /// </summary>
        public int DependentTableId
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the QueryName.
        /// </summary>
        public string QueryName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the MaxRows.
        /// </summary>
        public int MaxRows
        {
            get; set;
        }

        #endregion Table Columns

        #endregion Properties

        #region Constants

        /// <summary>
        /// Xml element name of the PdaDependentTable entity.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "PdaDependentTable"; }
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
                case "PdaTableId":
                    if (reader.IsEmptyElement) { PdaTableId = 0; reader.Read(); }
                    else PdaTableId = reader.ReadElementContentAsInt();
                    break;
                case "DependentTableId":
                    if (reader.IsEmptyElement) { DependentTableId = 0; reader.Read(); }
                    else DependentTableId = reader.ReadElementContentAsInt();
                    break;
                case "QueryName":
                    if (reader.IsEmptyElement) { QueryName = string.Empty; reader.Read(); }
                    else QueryName = reader.ReadElementContentAsString();
                    break;
                case "MaxRows":
                    if (reader.IsEmptyElement) { MaxRows = 0; reader.Read(); }
                    else MaxRows = reader.ReadElementContentAsInt();
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the PdaDependentTable properties as xml elements.
        /// </summary>
        /// <param name="writer">XmlWriter used for serializing.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("PdaTableId");
            writer.WriteValue(PdaTableId);
            writer.WriteEndElement();
            writer.WriteStartElement("DependentTableId");
            writer.WriteValue(DependentTableId);
            writer.WriteEndElement();
            if (QueryName != null) { writer.WriteStartElement("QueryName"); writer.WriteValue(QueryName); writer.WriteEndElement(); }
            writer.WriteStartElement("MaxRows");
            writer.WriteValue(MaxRows);
            writer.WriteEndElement();
        }

        protected override object CreateClone()
        {
            return new PdaDependentTable(this);
        }

        protected PdaDependentTable(PdaDependentTable obj)
            : base(obj)
        {
            if (obj == null) throw new System.ArgumentNullException("obj");

            PdaTableId = obj.PdaTableId;
            DependentTableId = obj.DependentTableId;
            QueryName = obj.QueryName;
            MaxRows = obj.MaxRows;
        }

        #endregion Xml serializing

    }
}
