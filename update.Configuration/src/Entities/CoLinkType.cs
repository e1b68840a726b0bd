namespace update.Configuration.Entities
{
	/// <summary>
	/// Bits of a filter's Options that give how the filter is linked in.
	/// </summary>
	internal static class CoLinkType
	{
		/// <summary>A detail filter: used inside other queries, not listed on its own.</summary>
		public const int Detail = 1;
	}
}
