using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Provides an ideal base class for extensable enumeration where each member has a corresponding integer.
    /// </summary>
    [Serializable]
    public abstract class Enumeration : IComparable, IEnumerationFactory
    {
        private readonly int value;
        private readonly string shortName;
        private readonly string longName;

        /// <summary>
        /// Constructs a new enumeration.
        /// </summary>
        protected Enumeration()
        {
        }

        /// <summary>
        /// Constructs a new enumeration with an underlying value.
        /// </summary>
        /// <param name="value">The enumeration value.</param>
        /// <param name="shortName">The enumeration member's name in its shortned form.</param>
        /// <param name="longName">The enumeration member's name in its longer text form.</param>
        protected Enumeration(int value, string shortName, string longName)
        {
            this.value = value;
            this.shortName = shortName;
            this.longName = longName;
        }

        /// <summary>
        /// Gets the underlying value of the enumeration.
        /// </summary>
        public int Value
        {
            get { return value; }
        }

        /// <summary>
        /// Gets the short name of the enumeration.
        /// </summary>
        public string ShortName
        {
            get { return shortName; }
        }

        /// <summary>
        /// Gets the long name of the enumerationM .
        /// </summary>
        public string LongName
        {
            get { return longName; }
        }

        /// <summary>
        /// Gets all of the enumeration members for a specific enumeration type.
        /// </summary>
        public static IEnumerable<T> GetAll<T>() where T : Enumeration
        {
            var type = typeof (T);
            // DeclaredOnly means members declared on a base enumeration class are not returned for
            // a derived type.
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

            foreach (var info in fields)
            {
                // For a concrete type, an instance is made without running any constructor and
                // passed as the target. For static fields the target is ignored anyway.
                T instance = default(T);
                if (!type.IsAbstract)
                {
                    // Create an instance of the field declaration type and invoke its value with that instance.
                    T locatedValue = (T) FormatterServices.GetUninitializedObject(typeof (T));
                    instance = info.GetValue(locatedValue) as T;
                }
                else
                    instance = info.GetValue(null) as T;

                // Public static fields of another type, or holding null, are skipped rather than
                // returned as null.
                if (instance != null)
                    yield return instance;
            }
        }

        /// <summary>
        /// Gets all of the enumeration members for a specific enumeration type.
        /// </summary>
        public static IEnumerable GetAll(Type type)
        {
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

            foreach (var info in fields)
            {
                // The fields are static, so their values are read without a target instance.
                yield return info.GetValue(null);
            }
        }

        /// <summary>
        /// Gets the absolute difference between two enumeration members.
        /// </summary>
        public static int AbsoluteDifference(Enumeration firstValue, Enumeration secondValue)
        {
            // Math.Abs throws OverflowException when the difference is int.MinValue, for example
            // with values int.MinValue and 0.
            return Math.Abs(firstValue.Value - secondValue.Value);
        }

        /// <summary>
        /// Gets a member of an enumeration type by its underlying identifier.
        /// </summary>
        /// <param name="value">The value of the member.</param>
        public static T FromValue<T>(int value)
            where T : Enumeration
        {
            // The whole member list is scanned by reflection on every call, and the first match is
            // returned. An unknown value throws InvalidEnumerationException rather than returning
            // null.
            return Parse<T, int>(value, "value", item => item.Value == value);
        }

        /// <summary>
        /// Gets a member of an enumeration type by its display name.
        /// </summary>
        /// <param name="shortName">The short name of the member.</param>
        public static T FromShortName<T>(string shortName)
            where T : Enumeration
        {
            // The comparison is ordinal and case-sensitive, and a null short name matches only a
            // member whose ShortName is null.
            return Parse<T, string>(shortName, "short name", item => item.ShortName == shortName);
        }

        /// <summary>
        /// Returns the display name of the member.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Enumeration({0},{1} with value {2}.", ShortName, LongName, Value); ;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherValue = obj as Enumeration;
            if (otherValue == null)
                return false;

            // Exact runtime type equality is required, so members of different enumeration classes
            // that share a value are never equal.
            var typeMatches = GetType().Equals(obj.GetType());
            var valueMatches = value.Equals(otherValue.Value);
            return typeMatches && valueMatches;
        }

        /// <summary>
        /// Gets a hash code of the object.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only the value, so members of different types that share a value
            // collide in hash tables, but Equals still separates them.
            return value.GetHashCode();
        }

        /// <summary>
        /// Compares to another enumeration using its value.
        /// </summary>
        /// <param name="other">The object to compare to.</param>
        public virtual int CompareTo(object other)
        {
            // This throws InvalidCastException for a non-Enumeration argument and
            // NullReferenceException for null.
            return Value.CompareTo(((Enumeration) other).Value);
        }

        #region IEnumerationFactory Members

        /// <summary>
        /// Creates an instance of an enumeration type.
        /// </summary>
        /// <typeparam name="EnumerationType">The enumeration type to cast as.</typeparam>
        public EnumerationType CreateEnumeration<EnumerationType>() where EnumerationType : Enumeration
        {
            // This is a plain reference cast, not a new instance. It throws InvalidCastException
            // when this member is not of EnumerationType.
            return (EnumerationType) (object) this;
        }

        #endregion

        private static T Parse<T, K>(K value, string description, Func<T, bool> predicate)
            where T : Enumeration
        {
            // This returns the first member that matches, so duplicate values or names resolve to
            // whichever field comes first in reflection order.
            var locatedValue = GetAll<T>().FirstOrDefault(predicate);
            if (locatedValue == null)
                throw new InvalidEnumerationException(value, description, typeof (T));

            return locatedValue;
        }
    }
}
