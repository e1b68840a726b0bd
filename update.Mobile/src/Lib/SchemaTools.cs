using update.Configuration.Contracts;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Configuration.Extensions;

namespace update.Mobile.Lib
{
	internal static class SchemaTools
	{
		/// <summary>
		/// Returns the singular label for the infoarea in the schema.
		/// </summary>
		/// <param name="services">The service container.</param>
		/// <param name="infoAreaId">The infoarea id.</param>
		/// <param name="plural">'true' to return the plural label</param>
		/// <returns>The infoarea label from the schema.</returns>
		public static string GetInfoAreaLabel(IServiceLocator services, string infoAreaId, bool plural = false)
		{
			// Null or empty ids are returned unchanged.
			if (string.IsNullOrEmpty(infoAreaId))
			{
				return infoAreaId;
			}

			var configuration = services.Get<IConfigurationSession>().Configuration;

			var infoAreaLabel = configuration.DatabaseSchemaLabels.GetInfoAreaLabel(infoAreaId);
			TextEntry labelText = plural ? infoAreaLabel?.LabelPlural : infoAreaLabel?.LabelSingular;

			// If no configured label exists, the label from the database schema is used. That
			// fallback ignores the plural flag.
			return labelText == null ? services.Get<IDatabaseSchema>()[infoAreaId].InfoAreaLabel : labelText.GetText();
		}
	}
}
