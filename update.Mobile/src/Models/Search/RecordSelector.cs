/*
 * Record selector model that copies a RecordSelectorOptions instance and adds a title, a search
 * action, a header and ghost text.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Mobile.Models.Search
{
	[SuppressMessage( "Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces" )]
	public class RecordSelector : RecordSelectorOptions
	{
		public RecordSelector( RecordSelectorOptions options )
			: base( options )
		{
		}

		public string Title { get; set; }
		public UrlAction SearchAction { get; set; }
		public Header TopHeader { get; set; }
		public string GhostText { get; set; }
	}
}
