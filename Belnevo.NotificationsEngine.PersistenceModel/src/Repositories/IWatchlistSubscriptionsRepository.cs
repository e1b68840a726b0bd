namespace Belnevo.NotificationsEngine.PersistenceModel.Repositories
{
    using Belnevo.Infrastructure.PersistenceModel.Repositories;
    using Belnevo.NotificationsEngine.EntityModel;

    /// <summary>
    /// Repository of watchlist subscriptions.
    /// </summary>
    public interface IWatchlistSubscriptionsRepository : IGenericRepository<IWatchlistSubscription, long>
    {
    }
}
