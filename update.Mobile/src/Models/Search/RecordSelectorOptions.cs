/*
 * Extends the search options with the target and link data that a record selector needs. Apply
 * reads the base search arguments first and then the selector ones. BuildActionArguments appends
 * the selector arguments after the base ones, so ToAction yields one action that carries both
 * sets. Link ids of -1 and null values count as unset and are left out of the arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Lib.Extensions;
using update.Mobile.Extensions;

namespace update.Mobile.Models.Search
{
	public class RecordSelectorOptions : SearchOptions
	{
		#region Constructor

		/// <summary>
		/// The base constructor runs first and sets the search defaults. Both link ids start at -1,
		/// which BuildActionArguments treats as unset.
		/// </summary>
		public RecordSelectorOptions()
		{
			TargetLinkId = -1;
			LinkId = -1;
		}

		/// <summary>
		/// ClearValues is an array and FixedValues and Links are interfaces, so the copy refers to
		/// the same instances as the source.
		/// </summary>
		public RecordSelectorOptions( RecordSelectorOptions options )
			: base( options )
		{
			TargetPrefix = options.TargetPrefix;
			TargetLinkInfoAreaId = options.TargetLinkInfoAreaId;
			TargetLinkId = options.TargetLinkId;
			LinkInfoAreaId = options.LinkInfoAreaId;
			LinkId = options.LinkId;
			ClearValues = options.ClearValues;
			FixedValues = options.FixedValues;
			Links = options.Links;
		}

		#endregion

		#region Properties

		public string TargetPrefix { get; set; }
		public string TargetLinkInfoAreaId { get; set; }
		public int TargetLinkId { get; set; }
		public string LinkInfoAreaId { get; set; }
		public int LinkId { get; set; }
		public string[] ClearValues { get; set; }
		public IDictionary<string, string> FixedValues { get; set; }
		public IList<LinkRecordUid> Links { get; set; }

		#endregion

		#region ToAction

		/// <summary>
		/// The base ToAction calls the overridden BuildActionArguments, so every argument is
		/// present. With no href the url becomes action:selectRecord instead of search, and the
		/// target is always _popup.
		/// </summary>
		public override UrlAction ToAction( string href = null )
		{
			var result = base.ToAction( href );
			result.Target = "_popup";
			if (href == null)
			{
				result.Url = "action:selectRecord";
			}
			return result;
		}

		public UrlAction ToActionWithoutTerm( string href )
		{
			var result = ToAction( href );
			// Drops every argument named term, ignoring case, so the action carries no search
			// term.
			result.Arguments.RemoveWhere( arg => string.Equals( arg.Name, "term", StringComparison.OrdinalIgnoreCase ) );
			return result;
		}

		#endregion

		#region Apply

		public RecordSelectorOptions Apply( UrlAction action )
		{
			base.Apply( action );
			var a = action.Arguments;

			// Reads linkInfoAreaId, as BuildActionArguments writes it; linkRecord is still accepted.
			LinkInfoAreaId = a.GetValueOrDefault<string>( "linkInfoAreaId", a.GetValueOrDefault<string>( "linkRecord", null ) );
			LinkId = a.GetValueOrDefault<int>( "linkId", -1 );

			TargetPrefix = a.GetValueOrDefault<string>( "targetPrefix", null );
			TargetLinkInfoAreaId = a.GetValueOrDefault<string>( "targetLinkInfoAreaId", null );
			TargetLinkId = a.GetValueOrDefault<int>( "targetLinkId", -1 );

			var clearValues = a.GetValueOrDefault<string>( "clearValues", null );
			// A missing argument leaves ClearValues null. Otherwise the string is split at
			// semicolons and each part is passed through Trim with a double quote, so a;b gives
			// two entries.
			ClearValues = clearValues == null ? null : clearValues.Split( ";" ).Select( value => value.Trim( "\"" ) ).ToArray();

			FixedValues = a.GetValueOrDefault<Dictionary<string, string>>( "fixedValues", null );
			Links = a.GetValueOrDefault<List<LinkRecordUid>>( "links", null );

			// When no infoAreaId argument was given, the target link info area is used in its
			// place.
			if ( InfoAreaId == null )
			{
				InfoAreaId = TargetLinkInfoAreaId;
			}

			if ( Name == null )
			{
				Name = a.GetValueOrDefault<string>( "configName", null );
			}

			return this;
		}

		#endregion

		#region BuildActionArguments


		/// <summary>
		/// Link ids are written only when not -1, and the three collections only when not null.
		/// </summary>
		protected override IList<UrlActionArgument> BuildActionArguments( IList<UrlActionArgument> arguments )
		{
			base.BuildActionArguments( arguments );
			arguments.AddIfNotNullOrEmpty( "targetPrefix", TargetPrefix);
			arguments.AddIfNotNullOrEmpty( "targetLinkInfoAreaId", TargetLinkInfoAreaId);
			arguments.AddIfNotNullOrEmpty( "linkInfoAreaId", LinkInfoAreaId );
			if ( LinkId != -1 )
			{
				arguments.Add( "linkId", LinkId ); 
			}
			if ( TargetLinkId != -1 )
			{
				arguments.Add( "targetLinkId", TargetLinkId );
			}
			if ( ClearValues != null )
			{
				arguments.Add( "clearValues", ClearValues );
			}
			if ( FixedValues != null )
			{
				arguments.Add( "fixedValues", FixedValues );
			}
			if ( Links != null )
			{
				arguments.Add( "links", Links );
			}
			return arguments;
		}

		#endregion
	}
}
