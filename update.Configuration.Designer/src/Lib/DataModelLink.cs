/*
 * Plain data holder for a link between a table and a linked table, with its id, type and name.
 */
namespace update.Configuration.Designer.Lib
{
    internal class DataModelLink
    {
        public int TableId { get; set; }
        public int LinkedTableId { get; set; }
        public int LinkId { get; set; }
        public int Type { get; set; }
        public string Name { get; set; }
    }
}
