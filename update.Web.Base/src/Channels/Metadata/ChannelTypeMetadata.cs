using System;

namespace update.Web.Base.Channels.Metadata
{
	/// <summary>
	/// Channel type metadata
	/// </summary>
	public class ChannelTypeMetadata
	{
		/// <summary>
		/// Type name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Kind of type (class or enum)
		/// </summary>
		public string Kind { get; set; }
	}
}
