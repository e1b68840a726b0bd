using System.Collections.Generic;

namespace update.Web.Base.Channels.Metadata {

	/// <summary>
	/// Class ChannelClassMetadata.
	/// </summary>
	public class ChannelClassMetadata : ChannelTypeMetadata {

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelClassMetadata" /> class.
		/// </summary>
		public ChannelClassMetadata() {
			// Kind tells clients that this metadata describes a class and lists its properties.
			Kind = "class";
		}

		/// <summary>
		/// The properties of the process class exposed to channels.
		/// </summary>
		public IList<ChannelPropertyMetadata> Properties { get; set; }
	}
}
