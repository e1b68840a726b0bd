using update.Configuration.Contracts;
using update.Configuration.Dao;

namespace update.Configuration.Designer
{
    /// <summary>
    /// Zusatzinfos zur Darstellung von update unit nodes (Liste der Texte etc.).
    /// </summary>
    class UnitTextReference
    {
        public string Label { get; set; }
        public string Table { get; set; }
        /// <summary>
        /// The columns joining the text table to the unit's table.
        /// </summary>
        public string[] Link { get; set; }
        public string TextGroupId { get; set; }
        public string TextId { get; set; }
    }

    /// <summary>
    /// Zusatzinfos zur Darstellung von update unit nodes (Liste der Texte etc.).
    /// </summary>
    class UnitInfo
    {
        /// <summary>
        /// Packages and Delete default to true, so a unit type allows both unless turned off.
        /// </summary>
        public UnitInfo(UnitType type, bool hasChildren, string label, bool package = true, bool delete = true)
        {
            UnitType = type;
            HasChildren = hasChildren;
            Packages = package;
            Delete = delete;
            Label = label;
        }
        public UnitType UnitType { get; set; }
        public string Label { get; set; }
        public bool HasChildren { get; set; }
        public bool Packages { get; set; }
        public bool Delete { get; set; }
        public string Table { get; set; }
        public string NameCol { get; set; }
        public string IdCol { get; set; }
        public bool HasVertical { get; set; }
        /// <summary>
        /// The texts that belong to a unit node, each with its own table and link.
        /// </summary>
        public UnitTextReference[] TextRefs { get; set; }
    }
}
