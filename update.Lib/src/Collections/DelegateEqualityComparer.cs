/*
 * Adapts an equality delegate to IEqualityComparer<T>: equality comes from the delegate, while
 * hash codes come from each object's own GetHashCode.
 */
using System;
using System.Collections.Generic;

namespace update.Lib.Collections
{
    public class DelegateEqualityComparer<T> : IEqualityComparer<T> {
        private readonly Func<T, T, bool> _comparer;

        public DelegateEqualityComparer(Func<T, T, bool> comparer) {
            this._comparer = comparer;
        }

        public bool Equals(T x, T y) {
            return _comparer(x, y);
        }

        public int GetHashCode(T obj) {
            return obj.GetHashCode();
        }
    }
}
