/*
 * Base for selector results. Name is always selector, derived types supply Type, and Key holds a
 * value of type T.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Mobile.Models.Search
{
    public abstract class SelectorResult<T>
    {
        public string Name { get { return "selector"; } }
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public abstract string Type { get; }

        public T Key { get; set; }
    }
}
