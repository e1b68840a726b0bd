using System.IO;
using System.Web;
using update.Lib.Contracts;
using update.Lib.Logging;

namespace update.Lib.Web.Http
{
    /// <summary>
    /// Describes a command that transmits a file over an HTTP connection.
    /// </summary>
    public interface IHttpFileTransmitter : ICommand
    {
        /// <summary>
        ///		Gets or sets the name of the file to transmit to the browser.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// The actual name of the transmitted file as received from the client.
        /// </summary>
        string ClientFileName { get; set; }

        /// <summary>
        ///		Gets or sets the mime type of the content that is being transmitted.
        /// </summary>
        string ContentType { get; set; }

        /// <summary>
        ///		Gets or sets whether to transfer the file as an attachment.
        /// </summary>
        string ContentDisposition { get; set; }

        /// <summary>
        ///		Gets or sets the number of bytes from the start of the file to skip
        ///		while reading.
        /// </summary>
        long Offset { get; set; }

        /// <summary>
        /// The number of bytes to transmit to the client.
        /// </summary>
        long ContentLength { get; set; }

        /// <summary>
        /// Enables gzip-compression while transmitting the file. 
        /// </summary>
        bool Compress { get; set; }

        /// <summary>
        ///		Gets or sets the response object that is used to transmit a file.
        /// </summary>
        HttpResponseBase Response { get; set; }

        /// <summary>
        ///		Gets or sets the request object that has requested a file.
        /// </summary>
        HttpRequestBase Request { get; set; }

        /// <summary>
        /// The stream to read the file contents from.
        /// </summary>
        Stream InputStream { get; set; }

        /// <summary>
        ///		Gets or sets the logger for this transmission.
        /// </summary>
        IFacilityLog Log { get; set; }
    }
}
