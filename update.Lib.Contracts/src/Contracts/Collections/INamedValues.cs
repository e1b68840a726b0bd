using System.Collections.Generic;

namespace update.Lib.Contracts.Collections {
    /// <summary>
    /// Describes a set of named values.
    /// </summary>
    public interface INamedValues<T> : IEnumerable<KeyValuePair<string, T>> {
        /// <summary>Gets a value by name.</summary>
        T this[string name] { get; }
        /// <summary>Tries to get a value by name.</summary>
        bool TryGetValue(string name, out T value);
    }
}
