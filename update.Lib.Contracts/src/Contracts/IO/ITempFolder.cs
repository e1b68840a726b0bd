namespace update.Lib.Contracts.IO {
    /// <summary>
    /// A temporary folder.
    /// </summary>
    public interface ITempFolder {
        /// <summary>Gets the folder path.</summary>
        string Path { get; }
        /// <summary>Returns the path of a file in the folder.</summary>
        string BuildPath(string fileName);
    }
}
