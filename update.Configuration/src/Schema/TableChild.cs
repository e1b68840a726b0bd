using System.Xml.Serialization;

namespace update.Configuration.Schema
{
    /// <summary>
    /// Describes one child table of a table schema, linked to its parent through a foreign-key
    /// column; all values are read from XML attributes.
    /// </summary>
    [XmlRoot("Child")]
    public class TableChild
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Fetches the table name
        /// </summary>
        [XmlAttribute("tableName")]
        public string TableName { get; set; }

        /// <summary>
        /// Fetches the link-column. This column in the child-table is used as foreign key.
        /// </summary>
        [XmlAttribute("linkColumn")]
        public string LinkColumn { get; set; }

        /// <summary>
        /// Fetches the assembly qualified name of the type in which
        /// the children will be stored
        /// </summary>
        [XmlAttribute("collectionType")]
        public string CollectionTypeName { get; set; }

        /// <summary>
        /// When true, the child is written without a declaration of its own; the flag is only
        /// carried here.
        /// </summary>
        [XmlAttribute("omitDeclaration")]
        public bool OmitDeclaration { get; set; }

        /// <summary>
        /// Kind of link between parent and child table, serialized by the enum member name.
        /// </summary>
        [XmlAttribute("linkType")]
        public TableLinkType LinkType { get; set; }
    }
}
