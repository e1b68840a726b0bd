namespace update.Lib.Contracts.Parse {
    /// <summary>
    /// Describes a position in a parsed text.
    /// </summary>
    public interface IParsePosition {
        /// <summary>Gets the line position.</summary>
        int LinePos { get; }
        /// <summary>Gets the char position.</summary>
        int CharPos { get; }
    }
}
