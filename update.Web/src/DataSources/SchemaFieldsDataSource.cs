/*
 * Feeds the fields of one infoarea, whose id is taken from the request parameters, as an "items"
 * array. "FIELDS" returns every field, "CATFIELDS" only catalog fields, and "UCATFIELDS" only
 * catalog fields that have a parent catalog. An unknown infoarea produces an empty array.
 */
using System;
using System.Globalization;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.DataSources
{
	/// <summary>Feeds fields of schema.</summary>
	/// <remarks>The parameters of the data source is the infoareaId whose fields will be fed.</remarks>
	[Export(Name = "DataSource/CATFIELDS")]
	[Export(Name = "DataSource/FIELDS")]
	[Export(Name = "DataSource/UCATFIELDS")]
	public class SchemaFieldsDataSource : IFeedDataSource
	{
		#region IFeedDataSource methods

		/// <summary>Feeds fields of an infoarea.</summary>
		/// <param name="services">The services.</param>
		/// <param name="writer">The writer.</param>
		/// <param name="request">The request.</param>
		public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
		{
			// Get database schema
			var databaseSchema = services.Get<IDatabaseSchema>();
			// Get infoarea
			bool filterUserCatalog = request.Source == "UCATFIELDS";
			// "UCATFIELDS" turns on the catalog filter as well, so both tests below apply to it.
			bool filterCatalog = filterUserCatalog ? true : request.Source == "CATFIELDS";
			var infoArea = databaseSchema[request.Parameters];
			// Send fields, optionally just catalog fields
			writer.WriteArrayStart("items");
			if (infoArea != null)
			{
				foreach (IFieldSchema field in infoArea.Fields)
				{
					if ((!filterCatalog) || field.IsCatalog())
					{
						// This test repeats IsCatalog, so the parent-catalog check only ever sees
						// catalog fields.
						if ((!filterUserCatalog) || (field.IsCatalog() && field.HasParentCatalog()))
						{
							writer.WriteElementStart("item");
							writer.Write("key", field.FieldId);
							// The text is the label followed by the data type in parentheses,
							// formatted with the invariant culture.
							writer.Write("text", String.Format(CultureInfo.InvariantCulture, "{0} ({1})", field.Label, field.DataType));
							writer.WriteElementEnd();
						}
					}
				}
			}
			writer.WriteArrayEnd();
		}

		#endregion
	}
}
