namespace update.Web.Contracts.Charts
{
	/// <summary>
	///     Options for chart rendering
	/// </summary>
	public class ChartOptions
	{
		/// <summary>
		///     Initializes a new instance of the ChartOptions class
		/// </summary>
		public ChartOptions()
		{
			// The default is PNG unless the caller names another format, so a chart request that
			// leaves the format unset still gets a usable image type.
			this.ChartImageFormat = "PNG";
			// Area maps default to on, so a chart object built without setting this renders one;
			// the option only has an effect when the chart is clickable, so a client that wants no
			// map must set it to false explicitly. The other flags stay false and the nullable
			// options stay null until set, which leaves those values to the renderer.
			this.RenderAreaMap = true;
		}

		/// <summary>
		///     Gets or sets the type of the chart type. See http://technet.microsoft.com/en-us/library/dd489233.aspx for details.
		/// </summary>
		public string ChartType { get; set; }

		/// <summary>
		///     Gets or sets the width of the chart.
		/// </summary>
		public int? Width { get; set; }

		/// <summary>
		///     Gets or sets the height of the chart.
		/// </summary>
		public int? Height { get; set; }

		/// <summary>
		///     Gets or sets the chart quality.
		/// </summary>
		public QualityType? Quality { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether a legend should be rendered.
		/// </summary>
		public bool? ShowLegend { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether values should be shown within the chart.
		/// </summary>
		public bool? ShowValues { get; set; }

		/// <summary>
		///     Gets or sets a java script method which will handle on click events on the chart.
		/// </summary>
		public string ClickHandler { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether a switch of single column should be rendered within the chart.
		/// </summary>
		public bool SwitchSingleColumn { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether we should render an area map for the chart. Chart must be clickable to use this feature.
		/// </summary>
		public bool RenderAreaMap { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether the rendered chart should be saved to disk. When saving to disk the ServerPath of the chart will be
		///     set.
		/// </summary>
		public bool SaveImageToDisk { get; set; }

		/// <summary>
		///     Gets or sets the image format of the chart.
		/// </summary>
		public string ChartImageFormat { get; set; }

		/// <summary>
		///     Gets or sets the render quality (0-100).
		/// </summary>
		/// <remarks>
		///     If quality is set, it will override the quality set with the "Quality" or "BigQuality" attribute.
		/// </remarks>
		public int? RenderQuality { get; set; }

		/// <summary>
		///     Gets or sets the cache interval for this chart.
		/// </summary>
		public int? CacheInterval { get; set; }

		/// <summary>
		/// Gets or sets the path to the chart images. Should only be set by the server.
		/// </summary>
		public string ImagePath { get; set; }
	}
}
