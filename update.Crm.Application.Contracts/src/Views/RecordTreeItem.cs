using update.Configuration.Contracts;

namespace update.Crm.Contracts.Views
{
	/// <summary>
	/// The Record tree item
	/// </summary>
	public class RecordTreeItem : ITreeItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RecordTreeItem"/> class.
		/// </summary>
		public RecordTreeItem()
		{
			// Starts invalid rather than null-like, so an unset item has a recognisable UID.
			Uid = RecordUid.Invalid;
		}

		/// <summary>
		/// Gets or sets the uid.
		/// </summary>
		public RecordUid Uid { get; set; }

		/// <summary>
		/// Gets or sets the label.
		/// </summary>
		/// <value>The label.</value>
		public string Label { get; set; }
		/// <summary>Gets or sets the node configuration.</summary>
		/// <value>The node configuration.</value>
		public TreeViewNode NodeConfiguration { get; set; }
	}
}
