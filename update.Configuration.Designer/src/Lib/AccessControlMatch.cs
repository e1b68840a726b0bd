namespace update.Configuration.Designer.Lib
{
    using update.Configuration.Contracts;
    using update.Configuration.Data;
    using update.Configuration.Entities;
    using update.Lib;
    using update.Lib.Contracts;

    /// <summary>
    /// Allow is -1 and not 1, so code must compare against the named member, never test for a
    /// positive value.
    /// </summary>
    internal enum AccessControlMatch
    {
        /// <summary>
        /// An <see cref="EntityAccess"/> instance was found but has explicitly denied the request.
        /// </summary>
        Deny = 0,
        
        /// <summary>
        /// An <see cref="EntityAccess"/> instance was found and has allowed the request.
        /// </summary>
        Allow = -1
    }
}
