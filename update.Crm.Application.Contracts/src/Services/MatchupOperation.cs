namespace update.Crm.Contracts.Services
{
    public enum MatchupOperation
    {
        /// <summary>
        /// None is zero. Values follow declaration order, so inserting a member in the middle
        /// shifts every value after it.
        /// </summary>
        None = 0,

        /// <summary>
        /// Go to the existing that was found using the matchupopenexistingscript. The newObject remains temporary.
        /// </summary>
        GoToExisting,

        /// <summary>
        /// Execute the Target.MatchupCompleteExistingScript script
        /// </summary>
        ComplementExisting,

        /// <summary>
        /// Execute the Target.MatchupUpdateExistingScript script
        /// </summary>
        UpdateExisting,

        /// <summary>
        /// Execute the script defined in Target.MatchupCompleteNewScript.
        /// </summary>
        ComplementNew,

        /// <summary>
        /// Execute the script defined in Target.MatchupUpdateNewScript.
        /// </summary>
        UpdateNew,

        /// <summary>
        /// Do nothing, just save the temporary object as the new object.
        /// </summary>
        CreateNew
    }
}
