/*
 * Request contracts for report creation. ReportDataSource and ReportTransformation are
 * case-insensitive string-keyed dictionaries. Their typed properties only read and write fixed
 * keys, so any other keys travel alongside them. CreateReportRequest HTML-decodes each data
 * source's "payloadXml" string at the moment the DataSources array is assigned.
 * CreateReportCommandRequest adds argument values and headers, and ExecuteReportRequest<T> bundles
 * typed data, an output target and one such command request.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using update.Lib.Contracts.Export;

namespace update.Web.Contracts.Services {

    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "This class does not act like a dictionary.")]
    public class ReportDataSource : Dictionary<string, object> {

        /// <summary>
        /// With OrdinalIgnoreCase, "id", "ID" and "Id" are the same entry, so Id finds a value
        /// stored under any casing.
        /// </summary>
        public ReportDataSource()
            : base(StringComparer.OrdinalIgnoreCase) {
        }

        public string Id {
            get {
                object result;
                // A missing key leaves result null, and the as-cast also yields null when the
                // stored value is not a string, so a number stored under "Id" reads back as null.
                TryGetValue("Id", out result);
                return result as string;
            }
            set {
                // The indexer adds or overwrites, and assigning null stores a null entry rather
                // than removing the key.
                this["Id"] = value;
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Type {
            get {
                object result;
                TryGetValue("Type", out result);
                return result as string;
            }
            set {
                this["Type"] = value;
            }
        }

        public string ContentType {
            get {
                object result;
                TryGetValue("ContentType", out result);
                return result as string;
            }
            set {
                this["ContentType"] = value;
            }
        }
    }

    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "This class is not serializable.")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "This class does not act like a dictionary.")]
    public class ReportTransformation : Dictionary<string, object> {

        public ReportTransformation()
            : base(StringComparer.OrdinalIgnoreCase) {
        }

        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Type {
            get {
                object result;
                TryGetValue("Type", out result);
                return result as string;
            }
            set {
                this["Type"] = value;
            }
        }
    }

    public class CreateReportRequest {

        private ReportDataSource[] _dataSources;

        public string FileName { get; set; }

        public ReportDataSource[] DataSources
        {
            get { return _dataSources; }
            // Decoding runs before the array is stored and changes the passed dictionaries in
            // place, so the caller's objects see "&lt;a&gt;" turned into "<a>". Entries added to a
            // data source after this assignment are not decoded.
            set {
                HtmlDecodePayloadXml(value);
                _dataSources = value; 
            }
        }

        private static void HtmlDecodePayloadXml(ReportDataSource[] dataSources) {
            // A null array is stored as null with nothing to decode.
            if (dataSources == null)
            {
                return;
            }

            // Each element must be non-null. A null element throws NullReferenceException at
            // TryGetValue, which leaves _dataSources unchanged.
            foreach (ReportDataSource dataSource in dataSources) {
                object payloadXmlValue = null;
                if (dataSource.TryGetValue("payloadXml", out payloadXmlValue)) {
                    var s = payloadXmlValue as string;
                    // A "payloadXml" value that is not a string is left as it is.
                    if(s != null)
                    {
                        string decodedXml = HttpUtility.HtmlDecode(s);
                        dataSource["payloadXml"] = decodedXml;
                    }
                }
            }
        }

        public ReportTransformation[] Transformations { get; set; }
    }

    public class CreateReportCommandRequest : CreateReportRequest {
        public IDictionary<string, object> ArgumentValues { get; set; }

        public IDictionary<string, string> Headers { get; set; }
    }

    public class ExecuteReportRequest<T> {
        public T Data { get; set; }

        public IOutput Output { get; set; }

        public CreateReportCommandRequest Report { get; set; }
    }
}
