/*
 * Helpers that give generated contracts value semantics. Equals and GetHashCode treat any
 * non-string IEnumerable as a sequence and recurse into its elements through ValueComparer, so
 * nested arrays compare by content. The overloads taking a predicate or hash coder let callers
 * choose the per-element operation. The Clone overloads copy arrays and lists element by element
 * with a supplied clone method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace update.Lib.Contracts {
    /// <summary>
    /// Value equality, hash codes and copies for the generated data contracts.
    /// </summary>
    /// <remarks>
    /// Single values compare with their own Equals; sequences (other than strings) compare element by element,
    /// so two arrays with equal elements are equal and have the same hash code. Clone copies values that implement
    /// <see cref="ICloneable"/>; immutable values (strings, value types) are returned as they are.
    /// </remarks>
    public static class ObjectTools {
        public static bool Equals<T>(T first, T second) {
            if (ReferenceEquals(first, second)) {
                return true;
            }
            // After the reference check, exactly one side being null means unequal; two nulls were
            // already caught as the same reference.
            if (first == null || second == null) {
                return false;
            }
            var firstSequence = first as IEnumerable;
            var secondSequence = second as IEnumerable;
            // Strings are IEnumerable of char but are compared as single values.
            if (firstSequence != null && secondSequence != null && !(first is string)) {
                return firstSequence.Cast<object>().SequenceEqual(secondSequence.Cast<object>(), ValueComparer.Instance);
            }
            return EqualityComparer<T>.Default.Equals(first, second);
        }
        public static bool Equals<T>(T[] first, T[] second, EqualsPredicate<T> equals) {
            return Equals((IEnumerable<T>)first, second, equals);
        }
        public static bool Equals<T>(IEnumerable<T> first, IEnumerable<T> second, EqualsPredicate<T> equals) {
            if (ReferenceEquals(first, second)) {
                return true;
            }
            if (first == null || second == null) {
                return false;
            }
            using (var a = first.GetEnumerator())
            using (var b = second.GetEnumerator()) {
                while (true) {
                    var hasA = a.MoveNext();
                    // Sequences of different length are unequal, because one enumerator ends while
                    // the other still yields.
                    if (hasA != b.MoveNext()) {
                        return false;
                    }
                    if (!hasA) {
                        return true;
                    }
                    if (!equals(a.Current, b.Current)) {
                        return false;
                    }
                }
            }
        }

        public static int GetHashCode<T>(T value) {
            if (value == null) {
                return 0;
            }
            var sequence = value as IEnumerable;
            if (sequence != null && !(value is string)) {
                return GetHashCode(sequence.Cast<object>(), GetHashCode);
            }
            return EqualityComparer<T>.Default.GetHashCode(value);
        }
        public static int GetHashCode<T>(this T[] values, HashCoder<T> hashCoder) {
            return GetHashCode((IEnumerable<T>)values, hashCoder);
        }
        /// <summary>
        /// A null sequence hashes to 0 and an empty one to 17; for one element with hash 5 the
        /// result is 17 * 31 + 5 = 532. unchecked lets long sequences wrap around instead of
        /// throwing in a checked build.
        /// </summary>
        public static int GetHashCode<T>(IEnumerable<T> values, HashCoder<T> hashCoder) {
            if (values == null) {
                return 0;
            }
            var result = 17;
            foreach (var value in values) {
                result = unchecked(result * 31 + hashCoder(value));
            }
            return result;
        }

        public static T Clone<T>(T value) {
            var cloneable = value as ICloneable;
            // Strings implement ICloneable but are returned as they are; values that don't
            // implement it are also returned unchanged.
            return cloneable == null || value is string ? value : (T)cloneable.Clone();
        }
        public static T[] Clone<T>(T[] values, CloneMethod<T> clone) {
            // A null array or list stays null; otherwise a new collection is built, with each
            // element passed through clone.
            return values == null ? null : values.Select(v => clone(v)).ToArray();
        }
        public static List<T> Clone<T>(List<T> values, CloneMethod<T> clone) {
            return values == null ? null : values.Select(v => clone(v)).ToList();
        }

        /// <summary>
        /// Adapts ObjectTools.Equals and GetHashCode for SequenceEqual, so nested elements are
        /// compared with the same sequence rules.
        /// </summary>
        private sealed class ValueComparer : IEqualityComparer<object> {
            public static readonly ValueComparer Instance = new ValueComparer();

            bool IEqualityComparer<object>.Equals(object x, object y) {
                return ObjectTools.Equals(x, y);
            }
            public int GetHashCode(object obj) {
                return ObjectTools.GetHashCode(obj);
            }
        }
    }
}
