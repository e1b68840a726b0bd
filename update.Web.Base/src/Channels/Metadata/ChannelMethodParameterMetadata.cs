namespace update.Web.Base.Channels.Metadata
{
	/// <summary>
	/// Channel method parameter metadata
	/// </summary>
	public class ChannelMethodParameterMetadata
	{
		/// <summary>
		/// Parameter name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Parameter type
		/// </summary>
		public string TypeName { get; set; }
	}
}
