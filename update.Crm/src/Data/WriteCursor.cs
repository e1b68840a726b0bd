/*
 * Writes one business object through the core write cursor and keeps what the write reports: the
 * converted messages, the field ids refused by field rights, and the record id. The object's Uid
 * is then set from its info area and that id. CreateCursorFlags adds ReturnSpecifiedFieldRights to
 * the base flags, so the cursor reports which written fields were refused.
 */
namespace update.Crm.Data
{
	using System.Collections.Generic;
	using global::update.Crm.Contracts;
	using global::update.Crm.Contracts.Data;
	using global::update.Crm.Contracts.BusinessObjects;
	using global::update.Crm.Core.Contracts;
	using global::update.Lib.Contracts.Services;
	using Message = update.Crm.Contracts.Data.Message;

	internal sealed class WriteCursor : CursorBase
	{
		public WriteCursor(IServiceLocator services)
			: base(services)
		{
		}

		public IList<Message> Messages { get; set; }

		public int[] FieldIdsThatAreDeniedByFieldRights { get; private set; }

		protected override void Execute(IWriteCursor cursor, IBusinessObject bo)
		{
			long recordId = cursor.Write();

			Messages = CursorTools.BuildMessages(cursor.Messages);
			FieldIdsThatAreDeniedByFieldRights = cursor.FieldIdsThatAreDeniedByFieldRights;

			// The object's Uid is replaced with one built from its own info area and the id the
			// write returned.
			bo.Uid = RecordUid.From(bo.InfoArea.InfoAreaId, RecordId.FromInt64(recordId));
		}

		protected override CursorFlags CreateCursorFlags(IBusinessObject bo)
		{
			var flags = base.CreateCursorFlags(bo);
			
			flags |= CursorFlags.ReturnSpecifiedFieldRights;
			
			return flags;
		}
	}
}
