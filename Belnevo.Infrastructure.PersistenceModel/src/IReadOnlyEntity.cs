namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Marks an entity that is only read, never written.
    /// </summary>
    public interface IReadOnlyEntity<TIdentity> : IGenericEntity<TIdentity>
    {
    }
}
