using System.IO;
using System.Xml;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="IBlobHandler"/>.<see cref="IBlobHandler.WriteBlob">WriteBlob</see> event.
	/// </summary>
	public class WriteBlobEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WriteBlobEventArgs"/> class.
		/// </summary>
		public WriteBlobEventArgs(IServiceLocator services) : base(services)
		{
		}

		/// <summary>
		/// Gets or sets the input stream to read the BLOB from.
		/// </summary>
		public Stream InputStream { get; set; }

		/// <summary>
		/// Gets or sets the XML reader to read the BLOB info from.
		/// </summary>
		public XmlReader InputReader { get; set; }
	}
}
