/*
 * Writes an "items" array of catalog entries (key, text and an optional disabled flag) for a data
 * source request. FeedData works out the info area and field from the request source and its
 * semicolon-separated parameters. If they cannot be read, it writes an empty array. FeedCatalog
 * builds a business object for that info area and can set a parent catalog value first, so that a
 * dependent catalog returns only the children of that value. It then writes each catalog value,
 * and a lookup failure also ends in an empty array instead of an exception.
 */
using System;
using System.Globalization;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.DataSources
{
	/// <summary>
	///  Data sources of catlaog items, i.e. enumerations
	/// </summary>
	[Export(Name = "DataSource/Catalog")]
	[Export(Name = "DataSource/LABELS")]
	[Export(Name = "DataSource/UCAT")]
	[Export(Name = "DataSource/CAT")]
	sealed internal class CatalogItemsDataSource : IFeedDataSource
	{
		/// <summary>
		/// For LABELS the info area and field are fixed; every other source expects parameters
		/// shaped as "infoArea;fieldId" with an optional third parent value.
		/// </summary>
		public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
		{
			string infoAreaId = string.Empty;
			int fieldId;

			// Null parameters become an empty array, so reading parameters[1] throws below and the
			// request ends as an empty list.
			string[] parameters = request.Parameters == null ? new string[] { } : request.Parameters.Split(";");
			try
			{
            if (request.Source == "LABELS")
            {
               infoAreaId = "FI";
               fieldId = CompanyFieldIds.Label;
            }
            else
            {
               fieldId = Convert.ToInt32(parameters[1]);
               if (request.Source == "UCAT")
               {
                  // UCAT swaps the requested field for its catalog parent field, so for parameters
                  // "A;12" the parent catalog of field 12 is listed instead of field 12 itself.
                  fieldId = services.Get<IDatabaseSchema>()[parameters[0]][fieldId].CatalogParentFieldId;
               }
               infoAreaId = parameters[0];
            }
			}
			catch (Exception)
			{
				// Any failure maps to -1: a missing or non-numeric field id, or an unknown info
				// area or field in the schema lookup.
				fieldId = -1;
			}

			if (fieldId == -1)
			{
				// nothing to return in this case, return empty array
				writer.WriteArrayStart("items");
				writer.WriteArrayEnd();
				return;
			}

			// The parent filter is ignored for UCAT, whose field is already the parent, and when
			// fewer than three parameters were sent.
			string parentCatalogValue = (request.Source == "UCAT" || parameters.Length < 3) ? null : parameters[2];

			FeedCatalog(services, writer, infoAreaId, fieldId, parentCatalogValue);
		}

		private static void FeedCatalog(IServiceLocator services, IChannelWriter writer, string infoAreaId, int fieldId, string parentCatalogValue)
		{
			ICatalogValueCollection catalogValues;
			try
			{
            BusinessObject businessObject = new BusinessObject(services, infoAreaId, null);
				// The parent value arrives encoded; setting it on the parent field before
				// GetCatalogValues restricts the result to its children, and it is dropped when
				// the field has no parent (negative id).
				if (parentCatalogValue != null)
				{
					businessObject.CatalogValueEncoding = Crm.Contracts.CatalogValueEncoding.Encoded;
					int parentFieldId = businessObject.InfoArea.Schema[fieldId].CatalogParentFieldId;
					if (parentFieldId >= 0)
					{
						businessObject.Set(parentFieldId, parentCatalogValue);
					}
				}
            catalogValues = businessObject.GetCatalogValues(fieldId);
         }
         catch (Exception ex)
			{
				// The error is logged, and the client still receives a well-formed empty array.
				Log.Current.Error(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Failed to determine catalog values for {0};{1}.", infoAreaId, fieldId), ex);
				writer.WriteArrayStart("items");
				writer.WriteArrayEnd();
				return;
			}

			writer.WriteArrayStart("items");

			if (catalogValues != null)
			{
				foreach (var catalogValue in catalogValues)
				{
					writer.WriteElementStart("item");
					writer.Write("key", catalogValue.Code.ToString());
					writer.Write("text", catalogValue.DisplayText);
					// "disabled" is written only for locked values, so a client treats its absence
					// as enabled.
					if (catalogValue.IsLocked)
					{
						writer.Write("disabled", catalogValue.IsLocked);
					}
					writer.WriteElementEnd();
				}
			}

			writer.WriteArrayEnd();
		}
	}
}
