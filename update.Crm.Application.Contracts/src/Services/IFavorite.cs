/*
 * A stored favorite: the uid of the favored record, the favorite record's own id and its last
 * write time.
 */
using System;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	public interface IFavorite
		{
		RecordUid RecordUid { get; }
		RecordId FavoriteRecordId { get; }
		DateTime LastWriteTime { get; }
		}
}
