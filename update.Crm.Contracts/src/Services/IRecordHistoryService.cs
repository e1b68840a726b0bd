using System.Collections.Generic;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Interface für die Operationen auf den Dienstplatz.
	/// </summary>
	public interface IRecordHistoryService
	{
		/// <summary>
		/// Returns the history entries recorded for one record.
		/// </summary>
		ICollection<RecordHistoryItem> Get(RecordUid uid);
	}
}
