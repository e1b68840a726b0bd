using System.Collections.Generic;

namespace update.Web.Base.Channels.Metadata
{
	/// <summary>
	/// Channel method metadata
	/// </summary>
	public class ChannelMethodMetadata
	{
		/// <summary>
		/// Method name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Parameters
		/// </summary>
		public IList<ChannelMethodParameterMetadata> Parameters { get; set; }

		/// <summary>
		/// Return type full name
		/// </summary>
		public string ReturnType { get; set; }
	}
}
