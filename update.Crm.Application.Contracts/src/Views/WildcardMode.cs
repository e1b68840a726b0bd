namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Specifies wildcard search mode
    /// </summary>
    public enum WildcardMode
    {
        /// <summary>
        /// Does not change the search expression
        /// </summary>
        None,

        /// <summary>
        /// Appends the percent char to the end of the given search expression
        /// </summary>
        Append,

        /// <summary>
        /// Surrounds the given search expression with percent chars
        /// </summary>
        Enclose,

        /// <summary>
        /// The wildcard on the right: same as Append
        /// </summary>
        Right = Append
    }
}
