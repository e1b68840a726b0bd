namespace Belnevo.NotificationsEngine.PersistenceModel.Repositories
{
    using Belnevo.Infrastructure.PersistenceModel.Repositories;
    using Belnevo.NotificationsEngine.EntityModel;

    /// <summary>
    /// Repository of change notifications.
    /// </summary>
    public interface IChangeNotificationsRepository : IGenericRepository<IChangeNotification, long>
    {
    }
}
