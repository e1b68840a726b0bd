using System.Collections.Specialized;
using update.Crm.Contracts;
using update.Crm.Contracts.Links;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Extensions;
using update.Web.Pages;

namespace update.Web.Extensions
{
	public static class PageExtensions
	{
		/// <summary>
		/// Gets the value of the InfoArea url parameter.
		/// </summary>
		public static string GetInfoAreaId(this NameValueCollection parameters)
		{
			return parameters["InfoArea"];
		}

		/// <summary>
		/// Gets the link given by the LinkUid or the link infoarea and record id url parameters. Returns null if no link is given.
		/// </summary>
		public static IBusinessObjectLink GetBusinessObjectLink(this NameValueCollection parameters)
		{
			var linkUid = parameters["LinkUid"];

			// "LinkUid" takes precedence over all other link parameters.
			if (linkUid != null)
				return update.Crm.Extensions.LinkRecordUidExtensions.AsLink(LinkRecordUid.Parse(linkUid));

			var linkInfoArea = parameters["linkInfoAreaId"];
			var linkId = parameters["linkRecordId"];

			// The "LinkInfoArea"/"LinkRecID" pair is only used when "linkInfoAreaId" is absent. In
			// that case "linkRecordId" is ignored even if it is present.
			if (linkInfoArea == null)
			{
				linkInfoArea = parameters["LinkInfoArea"];
				linkId = parameters["LinkRecID"];
			}

			// A missing or non-numeric "LinkId" gives -1.
			var linkLabel = parameters["LinkId"].TryParseInt32(-1);

			// A link is only returned when the info area is non-empty and a record id is present.
			// Otherwise the result is null.
			if (!string.IsNullOrEmpty(linkInfoArea) && linkId != null)
				return update.Crm.Extensions.RecordUidExtension.AsLink(RecordUid.Parse(linkInfoArea, linkId), linkLabel);

			return null;
		}

		/// <summary>
		/// Gets the record given by the uid or the infoarea and record id url parameters. Does not translate link parameters into normal records.
		/// </summary>
		public static RecordUid GetRecordUid(this NameValueCollection parameters)
		{
			var recordUid = parameters["uid"];
			if (recordUid != null)
				return RecordUid.Parse(recordUid);

			var infoAreaId = parameters["infoAreaId"];
			var recordId = parameters["recordId"];

			// The "InfoArea"/"RecID" pair is only read when "infoAreaId" is absent, the same
			// fallback rule as for links.
			if (infoAreaId == null)
			{
				infoAreaId = parameters["InfoArea"];
				recordId = parameters["RecID"];
			}

			return RecordUid.From(infoAreaId, RecordId.FromString(recordId));
		}

		/// <summary>
		/// Gets the record given by the url parameters. If "useLink" is set, link parameters get translated into normal records.
		/// </summary>
		public static RecordUid GetRecordUid(this BasePage page, bool useLink = true)
		{
			var recordUid = page.Request.Params.GetRecordUid();

			// A link is only resolved when the record parameters name an info area. The linked
			// record then replaces the parsed one.
			if (useLink && !string.IsNullOrEmpty(recordUid.InfoAreaId))
			{
				var link = page.Request.Params.GetBusinessObjectLink();

				if (link != null)
					return page.Services.GetInfoAreaService(recordUid.InfoAreaId).GetLinkedRecord(link);
			}

			return recordUid;
		}
	}
}
