using System;
using System.Collections.Generic;

namespace update.Lib.Collections
{
    /// <summary>
    /// Provides an IComparer{T} implementation that implements the Compare member with a custom delegate.
    /// </summary>
    /// <typeparam name="T">The type of objects to compare.</typeparam>
    public class DelegateComparer<T> : IComparer<T>
    {
        /// <summary>
        /// The delegate defines the whole ordering; it must be consistent, since sorted collections
        /// rely on it to place and find items.
        /// </summary>
        private readonly Func<T, T, int> _comparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateComparer{T}"/> class with
        /// an IComparer{T} implementation emulated by the provided comparer delegate.
        /// </summary>
        /// <param name="comparer">The comparer delegate.</param>
        public DelegateComparer(Func<T, T, int> comparer)
        {
            // A null delegate is not rejected here; it fails on the first comparison.
            _comparer = comparer;
        }

        /// <summary>
        /// Compares two objects using the comparer delegate specified in the constructor.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        public int Compare(T x, T y)
        {
            return _comparer(x, y);
        }
    }
}
