namespace update.Web.Contracts.Charts
{
	/// <summary>
	/// The type of the quality rendering.
	/// </summary>
	public enum QualityType
	{
		/// <summary>
		/// Default quality, use the ASP.NET default.
		/// </summary>
		None,

		/// <summary>
		/// Render speed is preferred over quality.
		/// </summary>
		Speed,

		/// <summary>
		/// Render quality is the highest priority.
		/// </summary>
		Quality
	}
}
