/*
 * Immutable pair of lookup scope and cache policy that the hierarchy lookups read to decide how
 * far up the parent chain to search and whether to use caches or the database; values compare and
 * hash by both fields.
 */
using update.Configuration.Contracts;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Disclosure of scope of looking up entities.
    /// </summary>
    internal struct EntityLookupOptions<T> where T : EntityBase, new()
    {
        private readonly EntityLookupScope _scope;
        private readonly CachePolicy _cachePolicy;

        /// <summary>
        /// Leaves the policy as CachePolicy.Default; lookups resolve it through GetEffective.
        /// </summary>
        public EntityLookupOptions(EntityLookupScope scope)
        {
            _scope = scope;
            _cachePolicy = CachePolicy.Default;
        }

        public EntityLookupOptions(EntityLookupScope scope, CachePolicy cachePolicy)
        {
            _scope = scope;
            _cachePolicy = cachePolicy;
        }

        public EntityLookupScope Scope
        {
            get { return _scope; }
        }

        public CachePolicy CachePolicy
        {
            get { return _cachePolicy; }
        }

        public static bool operator ==(EntityLookupOptions<T> left, EntityLookupOptions<T> right)
        {
            // object.Equals boxes both values and reaches the overridden Equals, which compares
            // both fields.
            return object.Equals(left, right);
        }

        public static bool operator !=(EntityLookupOptions<T> left, EntityLookupOptions<T> right)
        {
            return !object.Equals(left, right);
        }
        public bool Equals(EntityLookupOptions<T> other)
        {
            return object.Equals(other._scope, this._scope) && object.Equals(other._cachePolicy, this._cachePolicy);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Exact type check, so an options value for a different T is never equal.
            if (obj.GetType() != typeof(EntityLookupOptions<T>)) return false;
            return Equals((EntityLookupOptions<T>)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplication binds tighter than XOR, so this is (scope * 397) ^ policy;
                // unchecked lets the product wrap on overflow.
                return (_scope.GetHashCode() * 397 ^ _cachePolicy.GetHashCode());
            }
        }
    }
}
