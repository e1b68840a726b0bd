using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Builds a tree view model. Options is filled automatically on execution, so set it beforehand
    /// to use anything other than the defaults.
    /// </summary>
    public interface IBuildTreeViewCommand : ICommand
    {
        /// <summary>
        /// Options to read the tree view model
        /// <para/>
        /// This property is set automatically when executing the command. You have to manually set this before executing if you want to change the default options.
        /// </summary>
        BuildTreeViewOptions Options { get; set; }

        /// <summary>
        /// Build tree view model
        /// </summary>
        TreeView Results { get; }

        /// <summary>
        /// Build the tree view
        /// </summary>
        TreeView Execute();

        /// <summary>
        /// Raised before the tree is built, and PostExecute after, each receiving
        /// TreeViewEventArgs.
        /// </summary>
        event EventHandler<TreeViewEventArgs> PreExecute;

        event EventHandler<TreeViewEventArgs> PostExecute;
    }
}
