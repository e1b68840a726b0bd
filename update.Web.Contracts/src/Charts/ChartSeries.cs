namespace update.Web.Contracts.Charts
{
	/// <summary>
	/// Contract for a single chart series.
	/// </summary>
	public class ChartSeries
	{
		/// <summary>
		/// Gets or sets the label of the series.
		/// </summary>
		public string Label { get; set; }

		/// <summary>
		/// Gets or sets the list of values.
		/// </summary>
		public double[] Values { get; set; }

		/// <summary>
		/// Gets or sets the list of text descriptions for the values.
		/// </summary>
		public string[] DisplayValues { get; set; }
	}
}
