using System.IO;
using System.Xml;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="IBlobHandler"/>.<see cref="IBlobHandler.ReadBlob">ReadBlob</see> event.
	/// </summary>
	public class ReadBlobEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReadBlobEventArgs"/> class.
		/// </summary>
		public ReadBlobEventArgs(IServiceLocator services) : base(services)
		{
		}

		/// <summary>
		/// Gets or sets the BLOB info of the BLOB to read.
		/// </summary>
		public BlobInfo BlobInfo { get; set; }

		/// <summary>
		/// Gets or sets the output stream to write the BLOB to.
		/// </summary>
		public Stream OutputStream { get; set; }

		/// <summary>
		/// Gets or sets the BLOB info writer to write the BLOB properties to.
		/// </summary>
		public XmlWriter OutputWriter { get; set; }
	}
}
