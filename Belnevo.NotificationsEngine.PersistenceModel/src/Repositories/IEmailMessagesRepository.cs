namespace Belnevo.NotificationsEngine.PersistenceModel.Repositories
{
    using Belnevo.Infrastructure.PersistenceModel.Repositories;
    using Belnevo.NotificationsEngine.EntityModel;

    /// <summary>
    /// Repository of queued e-mail messages.
    /// </summary>
    public interface IEmailMessagesRepository : IGenericRepository<IEmailMessage, long>
    {
    }
}
