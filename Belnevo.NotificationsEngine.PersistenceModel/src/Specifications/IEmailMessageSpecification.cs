namespace Belnevo.NotificationsEngine.PersistenceModel.Specifications
{
    using Belnevo.Infrastructure.PersistenceModel.Specifications;
    using Belnevo.NotificationsEngine.EntityModel;

    /// <summary>
    /// Filters of queued e-mail messages; each call narrows the query and returns the specification.
    /// </summary>
    public interface IEmailMessageSpecification : ISpecification<IEmailMessage, long>
    {
        IEmailMessageSpecification NotSent();

        IEmailMessageSpecification ByHash(string hash);
    }
}
