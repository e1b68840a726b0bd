using System;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// DDD domain entity.
    /// </summary>
    public abstract partial class EntityWithTypedId<TIdentity> : IGenericEntity<TIdentity>
    {
        /// <summary>
        /// The cached hash code, used instead of a class-member marker, so their counting is minimized.
        /// </summary>
        private int? requestedHashCode;

        /// <summary>
        /// Primary key
        /// </summary>
        public abstract TIdentity Id { get; protected set; }

        /// <summary>
        /// Default equals behavior
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as IGenericEntity<TIdentity>;
            // A non-entity or null reaches the IEquatable overload as null. That overload is
            // declared in the other part of this partial class.
            return this.Equals(item);
        }

        /// <summary>
        /// Generate hash code for entity to be used in dictionaries or
        /// any memory certain algorithm.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is computed once and cached. An entity hashed while transient keeps its
            // reference hash even after an Id is assigned, so it stays findable in any hash set
            // that already holds it.
            if (!this.requestedHashCode.HasValue)
            {
                this.requestedHashCode = this.IsTransient() ? base.GetHashCode() : this.Id.GetHashCode();
            }

            return this.requestedHashCode.Value;
        }

        /// <summary>
        /// Checks if it´s transient, i.e. its identifier still has the default value.
        /// </summary>
        protected bool IsTransient()
        {
            // object.Equals is used so that default values of both value and reference identity
            // types compare correctly. For example, a long Id of 0 means transient.
            return Equals(this.Id, default(TIdentity));
        }
    }
}
