namespace update.Crm.Contracts.Catalogs
{
    /// <summary>
    /// Provides a catalog of all supported social activity types.
    /// </summary>
    public enum SocialActivityType
    {
		/// <summary>
		/// None is 0, so it is the default for an unassigned value.
		/// </summary>
		None = 0,
        ProblemAnswer = 1,
		ProblemSolution = 2,
        IdeaComment = 3,
        IdeaSolution = 4
    }
}
