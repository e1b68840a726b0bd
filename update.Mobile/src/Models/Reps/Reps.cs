/*
 * Result model of a rep search. It is built from a RepsOptions instance, whose values it copies,
 * and adds a title, a header, the rep list and ghost text.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;

namespace update.Mobile.Models.Reps
{
	[SuppressMessage( "Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces" )]
	public class Reps : RepsOptions
	{
		public Reps( RepsOptions options )
			: base( options )
		{
		}

		public string Title { get; set; }

		public Header TopHeader { get; set; }

		public RepList List { get; set; }
		public string GhostText { get; set; }
	}
}
