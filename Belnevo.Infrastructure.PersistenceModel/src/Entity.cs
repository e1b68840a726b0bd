namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Provides a base class for entities that can be uniquely discriminated by a long identity value.
    /// </summary>
    public abstract class Entity : EntityWithTypedId<long>
    {
    }
}
