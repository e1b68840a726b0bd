/*
 * Converts business objects and record uids to record references and back. SchemaTools maps
 * between info area ids and base info area indexes, and RecordId converts to and from Int64.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Crm.Schema;

namespace update.Crm.Extensions {
	public static class RecordReferenceExtensions {
		/// <summary>
		/// Uses the schema's base info area index, so the reference points at the base info area
		/// rather than the object's own one.
		/// </summary>
		public static RecordReference ToBaseRecordReference(this IBusinessObject bo) {
			return RecordReference.Create(
				bo.InfoArea.Schema.BaseInfoAreaIndex(),
				bo.Uid.RecordId.ToInt64()
				);
		}

		public static RecordReference ToBaseRecordReference(this RecordUid recordUid) {
			return RecordReference.Create(
				SchemaTools.ToBaseInfoAreaIndex(recordUid.InfoAreaId),
				recordUid.RecordId.ToInt64()
				);
		}

		public static RecordUid ToRecordUid(this RecordReference record) {
			return RecordUid.From(
				SchemaTools.ToInfoAreaId(record.InfoAreaIndex),
				RecordId.FromInt64(record.RecordId)
				);
		}

		/// <summary>
		/// The link reference is cast to RecordReference to read its info area index and record id.
		/// </summary>
		public static RecordUid ToRecordUid(this LinkRecordReference record) {
			return RecordUid.From(
				SchemaTools.ToInfoAreaId(((RecordReference)record).InfoAreaIndex),
				RecordId.FromInt64(((RecordReference)record).RecordId)
				);
		}
	}
}
