/*
 * Feeds a list of formats as an "items" array of key/text elements, for three source names. The
 * source name chooses the scope of the format search (public or private) and its numeric format
 * type. The search runs through IFormatsService, and each result row becomes one element. The
 * format name is used as both the key and the text, because FeedData always passes nameIsValue as
 * true. When the service returns null, an empty array is still written.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.DataSources
{
	/// <summary>Feeds data by formats.</summary>
	[Export(Name = "DataSource/FMTPRIV")]
	[Export(Name = "DataSource/FMTPUB")]
	[Export(Name = "DataSource/TRANSFORMATFIELDS")]
	internal sealed class FormatsDataSource : IFeedDataSource
	{
		#region IFeedDataSource methods

		public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
		{
			FormatFindOptions options;
			// This source ignores the request parameters and always searches public formats with
			// the fixed type value 34.
			if (request.Source == "TRANSFORMATFIELDS")
			{
				options = new FormatFindOptions()
				{
					FormatScope = FormatScope.Public,
					FormatType = 34
				};
			}
			else if (request.Source == "FMTPRIV")
			{
				// The parameters must name a FormatType member, or hold its numeric string.
				// Enum.Parse throws on an unknown name and on null, and nothing is written in that
				// case.
				options = new FormatFindOptions()
				{
					FormatScope = FormatScope.Private,
					FormatType = (int)(FormatType)Enum.Parse(typeof(FormatType), request.Parameters)
				};
			}
			else
			{
				// Every other source, "FMTPUB" included, searches public formats with the parsed
				// type.
				options = new FormatFindOptions()
				{
					FormatScope = FormatScope.Public,
					FormatType = (int)(FormatType)Enum.Parse(typeof(FormatType), request.Parameters)
				};
			}

			// Get records from the server
			ICollection<FormatResultRow> resultCollection = services.Get<IFormatsService>().Find(options);

			// Feed data
			FeedFormats(writer, resultCollection, true);
		}

		#endregion

		#region Private methods

		private static void FeedFormats(IChannelWriter writer, IEnumerable<FormatResultRow> formatResultRows, bool nameIsValue)
		{
			writer.WriteArrayStart("items");
			if (formatResultRows != null)
			{
				foreach (FormatResultRow formatResultRow in formatResultRows)
				{

					writer.WriteElementStart("item");
					// With nameIsValue false, the key would instead be the row's RecordId
					// formatted through RecordId.FromInt64.
					writer.Write("key", nameIsValue ? formatResultRow.FormatName : RecordId.FromInt64(formatResultRow.RecordId).ToString());
					writer.Write("text", formatResultRow.FormatName);
					writer.WriteElementEnd();
				}
			}
			writer.WriteArrayEnd();
		}

		#endregion
	}
}
