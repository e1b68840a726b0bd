namespace update.Web.Contracts.Charts
{
	/// <summary>
	/// Contract object including configuration data for a chart
	/// </summary>
	public class ChartBase
	{
		/// <summary>
		/// Gets or sets the options for chart rendering.
		/// </summary>
		public ChartOptions Options { get; set; }
	}
}
