using System.Collections.Generic;

namespace update.Lib.Collections {
    /// <summary>
    /// Describes finder result.
    /// </summary>
    public interface IFindResult<T> {
        /// <summary>
        /// Gets the items found.
        /// </summary>
        IList<T> Items { get; }
        /// <summary>
        /// Gets a value indicating whether more items exist.
        /// </summary>
        bool MoreExist { get; }
    }
}
