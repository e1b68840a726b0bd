namespace update.Web.Contracts.Charts
{
	/// <summary>
	/// Contract object including chart configuration and chart data for one ore more series
	/// </summary>
	public class ChartWithData : ChartBase
	{
		/// <summary>
		/// Gets or sets the list of value names.
		/// </summary>
		public string[] ValueNames { get; set; }

		/// <summary>
		/// Gets or sets the list of series.
		/// </summary>
		public ChartSeries[] Series { get; set; }
	}
}
