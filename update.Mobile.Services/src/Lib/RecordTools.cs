using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;

namespace update.Mobile.Services.Lib
{
	internal static class RecordTools
	{
		/// <summary>
		/// The record id held by a pair of station number and sequence number fields; empty when
		/// either is empty.
		/// </summary>
		public static string ToRecordId(IBusinessObject businessObject, int statNoFieldId, int seqNoFieldId)
		{
			var statNo = businessObject.Get(statNoFieldId);
			var seqNo = businessObject.Get(seqNoFieldId);
			if (string.IsNullOrEmpty(statNo) || string.IsNullOrEmpty(seqNo)) { return string.Empty; }
			return RecordId.FromStatNoSeqNo(int.Parse(statNo, CultureInfo.InvariantCulture), uint.Parse(seqNo, CultureInfo.InvariantCulture)).ToString();
		}
	}
}
