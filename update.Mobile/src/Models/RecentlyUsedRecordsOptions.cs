/*
 * Carries paging and an info area filter for the recently used list, and converts them to and from
 * a UrlAction. Apply reads the page, pageSize and infoAreaFilter arguments, and ToAction writes
 * them back.
 */
using System.Collections.Generic;
using update.Mobile.Extensions;

namespace update.Mobile.Models
{
	public class RecentlyUsedRecordsOptions
	{
		public RecentlyUsedRecordsOptions()
		{
		}

		public RecentlyUsedRecordsOptions( RecentlyUsedRecordsOptions options )
		{
			Page = options.Page;
			PageSize = options.PageSize;
			InfoAreaFilterJson = options.InfoAreaFilterJson;
		}

		public RecentlyUsedRecordsOptions( UrlAction action )
		{
			Apply( action );
		}


		public int Page { get; set; }
		public int PageSize { get; set; }

		public string InfoAreaFilterJson { get; set; }

		/// <summary>
		/// Missing arguments reset Page and PageSize to 0 and the filter to null, so Apply
		/// overwrites all three values on an existing object.
		/// </summary>
		public RecentlyUsedRecordsOptions Apply( UrlAction action )
		{
			var a = action.Arguments;

			Page = a.GetValueOrDefault( "page", 0 );
			PageSize = a.GetValueOrDefault( "pageSize", 0 );
			InfoAreaFilterJson = a.GetValueOrDefault<string>( "infoAreaFilter", null );
			return this;
		}

		public virtual UrlAction ToAction( string href = "recentlyused" )
		{
			var result = new UrlAction
			{
				Url = href,
				Target = "_self"
			};
			var a = result.Arguments;
			// Page and pageSize are only written when above 0, the value Apply assumes when they
			// are absent; infoAreaFilter is set in every case.
			if ( Page > 0 )
			{
				a.Set( "page", Page );
			}
			if ( PageSize > 0 )
			{
				a.Set( "pageSize", PageSize );
			}

			a.Set( "infoAreaFilter", InfoAreaFilterJson );
			return result;
		}

	}

}
