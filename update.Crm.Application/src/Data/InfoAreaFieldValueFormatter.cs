/*
 * Formats an info area field as the configured singular or plural label of the record's info area.
 * It falls back to the schema label when no configured label or text exists.
 */
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Extensions;

namespace update.Crm.Data
{
	[Export(Name = "FieldValueFormatters/infoarea")]
	internal sealed class InfoAreaFieldValueFormatter : IFieldValueFormatter
	{
		#region Methods

		#region Interface: IFieldValueFormatter

		public string Format(Contracts.BusinessObjects.IBusinessObject bo, int fieldId)
		{
			IInfoAreaSchema infoArea = bo.InfoArea.Schema;
			InfoAreaLabel infoAreaLabel = bo.Session.Services.Get<IConfigurationSession>().Configuration.DatabaseSchemaLabels.GetInfoAreaLabel(bo.InfoArea.InfoAreaId);
			if (null == infoAreaLabel)
				return infoArea.InfoAreaLabel;

			// Plural is used only for numeric fields whose value is not 1, with a missing value
			// read as 0. So a count of 0 or 5 gives the plural, 1 gives the singular, and a
			// non-numeric field always gives the singular.
			TextEntry text = infoArea[fieldId].IsNumeric() && bo.GetInt64(fieldId, 0) != 1
				? infoAreaLabel.LabelPlural
				: infoAreaLabel.LabelSingular;
			return text != null ? text.GetText() : infoArea.InfoAreaLabel;
		}
		#endregion

		#endregion
	}
}
