using System.Collections.Generic;
using System.IO;
using System.Text;
using update.Lib.Contracts.Services;

namespace update.Lib.Contracts.Export {
    /// <summary>
    /// A destination of exported or generated content: headers first, then the stream.
    /// </summary>
    public interface IOutput : System.IDisposable {
        string ContentType { get; set; }
        Encoding Encoding { get; set; }
        IDictionary<string, string> Headers { get; }
        Stream GetOutputStream();
    }

    /// <summary>
    /// A source of content to transform.
    /// </summary>
    public interface IInput {
        Stream GetInputStream();
    }

    /// <summary>
    /// Writes data to an output.
    /// </summary>
    public interface IExport {
        /// <summary>Gets the export parameters.</summary>
        IDictionary<string, object> Parameters { get; }
        void Export(IOutput output);
    }

    /// <summary>
    /// An export of given data.
    /// </summary>
    public interface IExport<T> : IExport {
        T Data { get; set; }
    }

    /// <summary>
    /// Creates the export for an export request.
    /// </summary>
    public interface IExportFactory {
        IExport CreateExport(IServiceLocator services, ExportRequest request);
    }
}

namespace update.Lib.Contracts.Export {
    /// <summary>
    /// Gives a channel or service call a stream to export data to, with its headers.
    /// </summary>
    public interface IExportDataService {
        /// <summary>Gets a value indicating whether the caller accepts an export.</summary>
        bool CanExport { get; }
        /// <summary>Gets a value indicating whether an export was started.</summary>
        bool IsExport { get; }
        System.IO.Stream ExportStream { get; }
        System.IO.TextWriter ExportWriter { get; }
        IExportHeaders Headers { get; }
    }

    /// <summary>
    /// The headers of an export.
    /// </summary>
    public interface IExportHeaders {
        string ContentType { get; set; }
        Encoding ContentEncoding { get; set; }
        int ContentLength { get; set; }
        string ContentDisposition { get; set; }
        void AddHeader(string headerName, string headerValue);
    }
}
