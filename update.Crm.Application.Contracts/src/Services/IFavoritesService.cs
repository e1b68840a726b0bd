/*
 * Adds or removes a record as favorite for a set of FavoriteApplications; Add returns the favorite
 * and Remove a bool.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface IFavoritesService : ICommandProvider
		{
		IFavorite Add(RecordUid recordUid, FavoriteApplications applications);
		bool Remove(RecordUid recordUid, FavoriteApplications applications);
		}
}
