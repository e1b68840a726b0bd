using System;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// DDD domain entity.
    /// </summary>
    public abstract partial class ReadOnlyEntityWithTypedId<TIdentity> : IReadOnlyEntity<TIdentity>, IGenericEntity<TIdentity>
    {
        /// <summary>
        /// The cached hash code, used instead of a class-member marker, so their counting is minimized.
        /// </summary>
        private int? requestedHashCode;

        /// <summary>
        /// Primary key
        /// </summary>
        public virtual TIdentity Id { get; protected set; }

        /// <summary>
        /// Default equals behavior
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as IReadOnlyEntity<TIdentity>;
            // The cast routes the call to the IEquatable overload in the other partial part.
            // Objects that are not read-only entities arrive there as null.
            return this.Equals((IGenericEntity<TIdentity>)item);
        }

        /// <summary>
        /// Generate hash code for entity to be used in dictionaries or
        /// any memory certain algorithm.
        /// </summary>
        public override int GetHashCode()
        {
            if (!this.requestedHashCode.HasValue)
            {
                // The hash is cached on first use, so assigning the Id later does not change it.
                // This keeps hash collections that already contain the entity consistent.
                this.requestedHashCode = this.IsTransient() ? base.GetHashCode() : this.Id.GetHashCode();
            }

            return this.requestedHashCode.Value;
        }

        /// <summary>
        /// Checks if it´s transient, i.e. its identifier still has the default value.
        /// </summary>
        protected bool IsTransient()
        {
            // The Id equals default(TIdentity) while the entity is transient. For long this is 0,
            // and for reference identities it is null.
            return Equals(this.Id, default(TIdentity));
        }
    }
}
