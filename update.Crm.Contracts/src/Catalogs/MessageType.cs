namespace update.Crm.Contracts.Catalogs
{
    /// <summary>
    /// Provides a catalog of all supported message types.
    /// </summary>
    [FixedCatalogAttribute(FixedCatalog.MessageType)]
    public enum MessageType
    {
        /// <summary>
        /// Acceptation message.
        /// </summary>
        Accept = 0,

        /// <summary>
        /// Refusal message.
        /// </summary>
        Refuse = 1,

        /// <summary>
        /// Information message.
        /// </summary>
        Information = 2,

        /// <summary>
        /// Edit activity target group message.
        /// </summary>
        EditActivityTargetGroup = 3,

        /// <summary>
        /// Execute activity message.
        /// </summary>
        ExecuteActivity = 4,

        /// <summary>
        /// Escalation message.
        /// </summary>
        Escalation = 5,

        /// <summary>
        /// Completion message.
        /// </summary>
        Completion = 6,

        /// <summary>
        /// Update message.
        /// </summary>
        Update = 7
    }
}
