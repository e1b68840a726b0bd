namespace update.Web.Base.Channels.Metadata
{
	/// <summary>
	/// Channel property metadata
	/// </summary>
	public class ChannelPropertyMetadata
	{
		/// <summary>
		/// Property name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Property type
		/// </summary>
		public string TypeName { get; set; }
	}
}
