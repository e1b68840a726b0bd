using System;
using System.Linq;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Provides a base class for implementing value objects in the domain model.
    /// </summary>
    [Serializable]
    public class ValueObject<TValueObject> : IEquatable<TValueObject> where TValueObject : ValueObject<TValueObject>
    {
        /// <summary>
        /// Indicates whether the underlying value equals the specified value.
        /// </summary>
        /// <param name="other">The specified value.</param>
        public bool Equals(TValueObject other)
        {
            // The null check must come before reflection, because reading property values from a
            // null target would throw.
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // GetProperties returns only public properties, so private and protected state never
            // takes part in equality. A type with no public properties counts as equal to every
            // other instance of it.
            var properties = this.GetType().GetProperties();
            if (properties == null || !properties.Any())
                return true;

            return properties.All(p =>
            {
                var propertyValue = p.GetValue(this, null);
                var otherValue = p.GetValue(other, null);
                // A property that holds another instance of the same value type is compared by
                // reference, not by value. This prevents endless recursion through
                // self-referencing graphs.
                if (propertyValue != null)
                    return typeof (TValueObject).IsAssignableFrom(propertyValue.GetType()) ? ReferenceEquals(propertyValue, otherValue) : propertyValue.Equals(otherValue);

                // Two null property values count as equal.
                return otherValue == null;
            });
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The cast succeeds only when obj is a ValueObject of the same TValueObject. A
            // different closed generic type gives false.
            var objAsValueObject = obj as ValueObject<TValueObject>;
            return objAsValueObject != null && this.Equals((TValueObject)objAsValueObject);
        }

        /// <summary>
        /// Serves as a hash function for value object types.
        /// </summary>
        public override int GetHashCode()
        {
            // Overflow is expected while the hash is built, and unchecked keeps it from throwing.
            unchecked
            {
                int hash = 31;
                var changeMultiplier = false;
                int index = 1;

                var properties = this.GetType().GetProperties();
                if (properties != null && properties.Any())
                    foreach (var property in properties)
                    {
                        var value = property.GetValue(this, null);
                        if (value != null)
                        {
                            // The multiplier alternates between 114 and 59 on each non-null value,
                            // so the order of properties changes the result. For example, non-null
                            // values a then b give (31*114 + hash(a))*59 + hash(b).
                            hash = hash * (changeMultiplier ? 59 : 114) + value.GetHashCode();
                            changeMultiplier = !changeMultiplier;
                        }
                        else
                        {
                            // index is never incremented, so every null property XORs the same
                            // constant 13. Two nulls therefore cancel each other out.
                            hash = hash ^ index * 13; // only for columns with null
                        }
                    }

                return hash;
            }
        }

        /// <summary>
        /// Overrides default equality operator for pair of value object instances.
        /// </summary>
        public static bool operator ==(ValueObject<TValueObject> left, ValueObject<TValueObject> right)
        {
            // Equals(left, null) is object.Equals, which avoids calling this operator again
            // recursively. Two nulls are equal, and one null is not equal to a non-null value.
            return Equals(left, null) ? Equals(right, null) : left.Equals(right);
        }

        /// <summary>
        /// Overrides default inequality operator for pair of value object instances.
        /// </summary>
        public static bool operator !=(ValueObject<TValueObject> left, ValueObject<TValueObject> right)
        {
            return !(left == right);
        }
    }
}
