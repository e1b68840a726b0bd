namespace update.Lib.Collections {
    /// <summary>
    /// Describes finder result.
    /// </summary>
    public interface IFindSkipResult<T> : IFindResult<T> {
        /// <summary>
        /// Gets the number of items skipped.
        /// </summary>
        int Skipped { get; }
    }
}
