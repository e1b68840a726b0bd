using System.Collections.Generic;

namespace update.Web.Base.Channels.Metadata {

	/// <summary>
	/// Class ChannelEnumMetadata.
	/// </summary>
	public class ChannelEnumMetadata : ChannelTypeMetadata {

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelEnumMetadata" /> class.
		/// </summary>
		public ChannelEnumMetadata() {
			// Kind tells clients that this metadata describes an enumeration and lists its value
			// names.
			Kind = "enum";
		}

		/// <summary>
		/// The values of the enumeration exposed to channels.
		/// </summary>
		public IList<string> Values { get; set; }
	}
}
