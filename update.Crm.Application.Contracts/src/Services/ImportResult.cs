namespace update.Crm.Contracts.Services
{
    public enum ImportResult
    {
        /// <summary>
        /// None is the zero value and the default when no result has been set.
        /// </summary>
        None = 0,

        /// <summary>
        /// The track import failed. Check the TrackEvents.
        /// </summary>
        Failure,

        /// <summary>
        /// The record to be matched up to has been found in the database.
        /// </summary>
        Match,

        /// <summary>
        /// The record was not matched and no MatchupScript has been assigned to the Target.
        /// </summary>
        New,

        /// <summary>
        /// The record was not matched and a MatchupScript has been assigned to the Target.
        /// </summary>
        Update,

        /// <summary>
        /// SR-16540 - use Update instead
        /// The record was not matched and a MatchupScript has been assigned to the Target.
        /// </summary>
        UpdateCopy,

        /// <summary>
        /// The record was not matched and the parent cannot be found.
        /// </summary>
        ParentMissing,

        /// <summary>
        /// Update or add was prevented because user does not have update right on the infoarea, or matchup script, or add right on infoarea.
        /// </summary>
        UpdateDenied,
    }
}
