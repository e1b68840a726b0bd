/*
 * Holds the input of the redirect URL builder: the base URL, the parameter template, uids for
 * records 1 to 3, info area ids for records 4 to 6 found through links, and the catalog value
 * encoding applied to every record query. Clone copies each value and clones the three uids.
 */
namespace update.Web.Services
{
	using System;
	using update.Crm.Contracts;

	public class RedirectUrlBuilderOptions : ICloneable
	{
		public RecordUid Uid1 { get; set; }

		public RecordUid Uid2 { get; set; }

		public RecordUid Uid3 { get; set; }

		public string InfoAreaId4 { get; set; }

		public string InfoAreaId5 { get; set; }

		public string InfoAreaId6 { get; set; }

		public string Url { get; set; }

		public string UrlParameters { get; set; }

		public object Clone()
		{
			return new RedirectUrlBuilderOptions
			{
				Uid1 = (RecordUid)Uid1.Clone(),
				Uid2 = (RecordUid)Uid2.Clone(),
				Uid3 = (RecordUid)Uid3.Clone(),
				InfoAreaId4 = InfoAreaId4,
				InfoAreaId5 = InfoAreaId5,
				InfoAreaId6 = InfoAreaId6,
				Url = Url,
				UrlParameters = UrlParameters,
				CatalogValueEncoding = CatalogValueEncoding
			};
		}

		public CatalogValueEncoding CatalogValueEncoding { get; set; }
	}
}
