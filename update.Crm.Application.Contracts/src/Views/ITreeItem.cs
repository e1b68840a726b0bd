using update.Configuration.Contracts;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Represents one item from the tree view model <see cref="TreeView"/>.
    /// </summary>
    public interface ITreeItem
    {
        /// <summary>
        /// The tree view node configuration this item was created from.
        /// </summary>
        TreeViewNode NodeConfiguration { get; }
    }
}
