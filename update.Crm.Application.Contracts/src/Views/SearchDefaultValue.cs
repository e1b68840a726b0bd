/*
 * Describes one default or fixed value for a search field. It points either at a literal Value or
 * at a source field of another info area, and ToString renders it as a readable condition.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace update.Crm.Contracts.Views
{
	public class SearchDefaultValue
	{
		public SearchDefaultValue()
		{
			// Both ids start at -1, which ToString reads as "no field" and "no source field".
			SourceFieldId = FieldId = -1;
		}

		[DataMember(EmitDefaultValue = false)]
		public string Value { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public bool IsApplicable { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string CompareOperator { get; set; }

		public int FieldId { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public bool IsFixed { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string InfoAreaId { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string SourceInfoAreaId { get; set; }

		public int SourceFieldId { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Source { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public bool Important { get; set; }

		public override string ToString()
		{
			// Without a field the condition cannot be shown, so only the raw value, or "<null>",
			// is returned.
			if (FieldId < 0)
				return Value ?? "<null>";

			// Example: Important true, InfoAreaId "FI", FieldId 4, CompareOperator null,
			// SourceFieldId -1, SourceInfoAreaId null, Value "x" gives !FI.4 = "x", with = used
			// when no operator is set.
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}{2} {3} {4}",
				Important ? "!" : string.Empty,
				InfoAreaId != null ? InfoAreaId + "." : string.Empty,
				FieldId,
				CompareOperator ?? "=",
				SourceFieldId >= 0 ? SourceInfoAreaId + "." + SourceFieldId : (SourceInfoAreaId ?? ("\"" + Value + "\"")));
		}
	}
}
