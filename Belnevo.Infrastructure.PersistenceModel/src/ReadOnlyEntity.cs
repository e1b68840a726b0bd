namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Provides a base class for read-only entities that can be uniquely discriminated by a long identity value.
    /// </summary>
    public abstract class ReadOnlyEntity : ReadOnlyEntityWithTypedId<long>
    {
    }
}
