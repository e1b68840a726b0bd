namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Create a record tree builder item for config items nodes and records nodes
    /// </summary>
    public interface IRecordTreeBuilderItemFactory
    {
        /// <summary>
        /// Creates a node for a configuration item, while CreateRecordItem creates a node for a
        /// record.
        /// </summary>
        ConfigTreeItem CreateConfigItem();

        RecordTreeItem CreateRecordItem();
    }
}
