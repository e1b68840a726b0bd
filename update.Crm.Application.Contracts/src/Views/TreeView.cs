using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Views
{
	/// <summary>
	/// Tree View Result container
	/// </summary>
	public class TreeView
	{

		/// <summary>
		/// Gets or sets the tree.
		/// </summary>
		public ITree<ITreeItem> Tree { get; set; }

		/// <summary>
		/// Gets or sets the uid.
		/// </summary>
		public RecordUid Uid { get; set; }

		/// <summary>
		/// Gets or sets the selected uid.
		/// </summary>
		public RecordUid SelectedUid { get; set; }


		/// <summary>
		/// Gets or sets the path to root.
		/// </summary>
		public IList<TableCaptionResultItem> PathToRoot { get; set; }

		/// <summary>Gets or sets the tree view configuration.</summary>
		/// <value>The tree view configuration.</value>
		public Configuration.Contracts.TreeView TreeViewConfiguration { get; set; }
	}
}
