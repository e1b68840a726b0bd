/*
 * Resolves display labels for info areas. The configured schema labels come first, in singular or
 * plural form. When none is configured or the text is empty, the session's database schema label
 * is used. The one-argument overload asks for the singular form.
 */
using System;

using update.Configuration.Contracts;
using update.Configuration.Extensions;

using update.Crm.Contracts;

namespace update.Crm.Schema {
	public class InfoAreaLabels {
		private readonly ICrmBaseSession _session;
		private readonly IDatabaseSchemaLabels _labels;

		public InfoAreaLabels(IDatabaseSchemaLabels labels, ICrmBaseSession session) {
			_session = session;
			_labels = labels;
		} // .ctor

		public string GetInfoAreaLabel(string infoAreaId, bool singular) {
			// A null labels source is allowed and simply forces the schema fallback.
			var infoAreaLabel = (_labels == null) ? null : _labels.GetInfoAreaLabel(infoAreaId);
			var value = (infoAreaLabel == null) ? null : (singular ? infoAreaLabel.LabelSingular : infoAreaLabel.LabelPlural).GetText();
			if(String.IsNullOrEmpty(value)) {
				value = _session.DatabaseSchema[infoAreaId].InfoAreaLabel;
			}

			return value;
		} // GetInfoAreaLabel(infoAreaId, singular)

		public string GetInfoAreaLabel(string infoAreaId) { return GetInfoAreaLabel(infoAreaId, true); }
	} // InfoAreaLabels
} // namespace update.Crm.Schema
