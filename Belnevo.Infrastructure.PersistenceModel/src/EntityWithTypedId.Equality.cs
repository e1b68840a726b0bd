namespace Belnevo.Infrastructure.PersistenceModel
{
    public abstract partial class EntityWithTypedId<TIdentity>
    {
        /// <summary>
        /// Same reference, or the same entity type (a proxy counts as its entity) with the same non-transient Id.
        /// </summary>
        public virtual bool Equals(IGenericEntity<TIdentity> other)
        {
            if (ReferenceEquals(this, other))
                return true;

            if (other == null || this.IsTransient() || Equals(other.Id, default(TIdentity)))
                return false;

            var thisType = this.GetType();
            var otherType = other.GetType();
            return (thisType.IsAssignableFrom(otherType) || otherType.IsAssignableFrom(thisType)) && Equals(this.Id, other.Id);
        }
    }
}
