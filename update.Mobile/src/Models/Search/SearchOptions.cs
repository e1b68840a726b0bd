/*
 * Holds the parameters of a search and converts them to and from UrlAction arguments. Apply reads
 * them, and ToAction builds an action to search, or to the given href, by calling the virtual
 * BuildActionArguments, which derived types override to add their own. Defaults are MaxRows -1,
 * Execute 1, ParentLinkId -1 and AddAction true. A value left at its default adds no argument, and
 * Apply restores that default when the argument is absent.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Lib.Extensions;
using update.Mobile.Extensions;

namespace update.Mobile.Models.Search
{
	public class SearchOptions
	{
		#region Constructor

		public SearchOptions()
		{
			MaxRows = -1;
			Execute = 1;
			ParentLinkId = -1;
			AddAction = true;
		}

		/// <summary>
		/// Copies all fifteen properties and does not run the default constructor.
		/// </summary>
		public SearchOptions( SearchOptions options )
		{
			Name = options.Name;
			InfoAreaId = options.InfoAreaId;
			FieldGroupName = options.FieldGroupName;
			Term = options.Term;
			Fields = options.Fields;
			MaxRows = options.MaxRows;
			SkipRows = options.SkipRows;
			Execute = options.Execute;
			Link = options.Link;
			ParentLink = options.ParentLink;
			ParentLinkId = options.ParentLinkId;
			Label = options.Label;
			SortFields = options.SortFields;
			Filter = options.Filter;
			AddAction = options.AddAction;
		}

		/// <summary>
		/// Defaults are set first so that Apply only overwrites them. Link stays at its default
		/// when the link argument does not parse.
		/// </summary>
		public SearchOptions( UrlAction action )
			: this()
		{
			Apply( action );
		}

		#endregion

		#region Properties

		public int MaxRows { get; set; }
		public int SkipRows { get; set; }
		public int Execute { get; set; }
		public LinkRecordUid Link { get; set; }
		public string Name { get; set; }
		public string InfoAreaId { get; set; }
		public string Term { get; set; }
		public string Filter { get; set; }
		public string Fields { get; set; }
		public string ParentLink { get; set; }
		public int ParentLinkId { get; set; }
		public string FieldGroupName { get; set; }
		public string Label { get; set; }
		public bool AddAction { get; set; }
		public string SortFields { get; set; }

		#endregion

		#region ...

		/// <summary>
		/// Builds a new search that carries only the term, with Execute 0 and every other value at
		/// its default. Its InfoAreaId, Filter and Name are null, so IsGlobalSearch returns true
		/// for it.
		/// </summary>
		public SearchOptions ToGlobalSearch()
		{
			return new SearchOptions()
			{
				Term = Term,
				Execute = 0
			};
		}

		/// <summary>
		/// True only when info area, filter and name are each null, empty or whitespace.
		/// </summary>
		public bool IsGlobalSearch()
		{
			return string.IsNullOrWhiteSpace( InfoAreaId ) && string.IsNullOrWhiteSpace( Filter ) &&
				string.IsNullOrWhiteSpace( Name );
		}

		public SearchOptions Apply( UrlAction action )
		{
			var a = action.Arguments;
			Execute = a.GetValueOrDefault( "execute", 1 );
			SkipRows = a.GetValueOrDefault( "skipRows", 0 );
			MaxRows = a.GetValueOrDefault( "maxRows", -1 );
			Name = a.GetValueOrDefault<string>( "name", null );
			// An empty or missing name falls back to the configName argument.
			if ( string.IsNullOrEmpty( Name ) )
			{
				Name = a.GetValueOrDefault<string>( "configName", null );
			}
			InfoAreaId = a.GetValueOrDefault<string>( "infoAreaId", null );
			FieldGroupName = a.GetValueOrDefault<string>( "fieldGroupName", null );
			Term = a.GetValueOrDefault<string>( "term", null );
			Filter = a.GetValueOrDefault<string>( "filter", null );
			Label = a.GetValueOrDefault<string>( "label", null );
			AddAction = a.GetValueOrDefault<bool>( "addAction", true );

			LinkRecordUid link;
			// Link is only replaced when the link argument parses. A linkId argument that parses
			// as an integer then overrides the parsed link's id. Otherwise Link keeps the value it
			// had before Apply.
			if ( LinkRecordUid.TryParse( a.GetValueOrDefault<string>( "link", null ), out link ) )
			{
				int linkId;
				if ( int.TryParse( a.GetValueOrDefault<string>( "linkId", null ), out linkId ) )
				{
					link.LinkId = linkId;
				}
				Link = link;
			}

			SortFields = a.GetValueOrDefault<string>( "sortFields", null );
			Fields = a.GetValueOrDefault<string>( "fields", null );
			ParentLink = a.GetValueOrDefault<string>( "parentLink", null );
			ParentLinkId = a.GetValueOrDefault<int>( "parentLinkId", -1 );
			return this;
		}

		public virtual UrlAction ToAction( string href = null )
		{
			var result = new UrlAction { Url = href ?? "search" };
			BuildActionArguments( result.Arguments );
			return result;
		}

		protected virtual IList<UrlActionArgument> BuildActionArguments( IList<UrlActionArgument> arguments )
		{
			// Execute 1 is not written. skipRows and maxRows are written only when positive, so
			// the default MaxRows of -1 adds nothing.
			if ( Execute != 1 )
			{
				arguments.Add( "execute", Execute );
			}

			if ( SkipRows > 0 )
			{
				arguments.Add( "skipRows", SkipRows );
			}

			if ( MaxRows > 0 )
			{
				arguments.Add( "maxRows", MaxRows );
			}
			arguments.AddIfNotNullOrEmpty( "name", Name );
			arguments.AddIfNotNullOrEmpty( "infoAreaId", InfoAreaId );
			arguments.AddIfNotNullOrEmpty( "fieldGroupName", FieldGroupName );
			arguments.AddIfNotNullOrEmpty( "label", Label );
			arguments.AddIfNotNullOrEmpty( "term", Term );
			arguments.AddIfNotNullOrEmpty( "filter", Filter );
			// The link is written as its string form, and only when it exists and is valid.
			if ( Link != null && Link.IsValid )
			{
				arguments.Add( "link", Link.ToString() );
			}
			arguments.AddIfNotNullOrEmpty( "parentLink", ParentLink );
			if ( ParentLinkId != -1 )
			{
				arguments.Add( "parentLinkId", ParentLinkId );
			}

			arguments.AddIfNotNullOrEmpty( "fields", Fields );
			// addAction is only written when false, since Apply reads a missing value as true.
			if ( !AddAction )
			{
				arguments.Add( "addAction", AddAction );
			}
			arguments.AddIfNotNullOrEmpty( "sortFields", SortFields );

			return arguments;
		}

		#endregion
	}
}
