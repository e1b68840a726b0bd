namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Marks the root entity of a DDD aggregate.
    /// </summary>
    public interface IAggregateRoot<TIdentity>
    {
    }
}
