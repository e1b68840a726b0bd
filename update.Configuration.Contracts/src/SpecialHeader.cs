namespace update.Configuration.Contracts
{
	/// <summary>
	/// Header type ids (PORTAL_HEADERTYPE) of the special headers that show the related views.
	/// </summary>
	public enum SpecialHeader
	{
		RelatedView = 1,
		RelatedViewTiming = 2
	}
}
