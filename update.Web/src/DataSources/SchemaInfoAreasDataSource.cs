/*
 * Feeds every infoarea of the database schema as an "items" array, with the infoarea id as the key
 * and its label as the text. The request is not read, so every source name returns the same list,
 * in the order of InfoAreaIds.
 */
using update.Crm.Contracts.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.DataSources
{
	/// <summary>Feeds data of infoareas.</summary>
	[Export(Name = "DataSource/TABLES")]
	[Export(Name = "DataSource/INFOAREAS")]
	public class SchemaInfoAreasDataSource : IFeedDataSource
	{
		#region IFeedDataSource methods

		/// <summary>Feeds data of infoareas.</summary>
		/// <param name="services">The services.</param>
		/// <param name="writer">The writer.</param>
		/// <param name="request">The request.</param>
		public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
		{
			// Get infoareas from schema
			var databaseSchema = services.Get<IDatabaseSchema>();

			// Send them
			writer.WriteArrayStart("items");
			foreach (var infoAreaId in databaseSchema.InfoAreaIds)
			{
				// Each listed id is looked up through the schema indexer, and the result is used
				// without a null check.
				IInfoAreaSchema infoArea = databaseSchema[infoAreaId];
				writer.WriteElementStart("item");
				writer.Write("key", infoArea.InfoAreaId);
				writer.Write("text", infoArea.InfoAreaLabel);
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}

		#endregion
	}
}
