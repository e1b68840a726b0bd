/*
 * Describes a table for XML serialization: its name, SQL name, optional base table, and its
 * columns and child links written as repeated Column and Child items.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace update.Configuration.Schema
{
    [XmlRoot("Table")]
    public class TableSchema
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("sqlName")]
        public string SqlName { get; set; }

        [XmlAttribute("baseTableName")]
        public string BaseTableName { get; set; }

        [XmlArrayItem("Column")]
        public Collection<ColumnSchema> Columns { get; set; }

        [XmlArrayItem("Child")]
        public Collection<TableChild> Children { get; set; }
    }
}
