using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Lib.Contracts.Export {
    /// <summary>
    /// Describes an export request.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Postfix 'Request' is much more appropriate than 'Dictionary'.")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "No, this class is not serializable.")]
    public class ExportRequest : System.Collections.Generic.Dictionary<string, object> {
        /// <summary>
        /// Initializes a new <see cref="ExportRequest"/> instance.
        /// </summary>
        public ExportRequest()
            : base(StringComparer.OrdinalIgnoreCase) {
            // initialize defaults
            Type = "List";
            // Both constructors set the same defaults, so "Type" and "ContentType" always exist as
            // keys; a caller that enumerates or counts the entries sees these two as well.
            ContentType = "application/xml";
        }
        /// <summary>
        /// Initializes a new <see cref="ExportRequest"/> instance.
        /// </summary>
        public ExportRequest(System.Collections.Generic.IDictionary<string, object> dictionary)
            : base(dictionary, StringComparer.OrdinalIgnoreCase) {
            // initialize defaults
            if (!ContainsKey("Type")) {
                Type = "List";
            }
            // Runs after the base copy, so defaults are set only for a "Type" or "ContentType" that
            // the passed dictionary lacks, whatever its key casing.
            if (!ContainsKey("ContentType")) {
                ContentType = "application/xml";
            }
        }
        /// <summary>
        /// Gets or sets the request type.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Type {
            get {
                object value;
                // Keys compare case-insensitively, so "type" and "Type" name the same entry. A
                // missing key or a value that is not a string reads as null.
                TryGetValue("Type", out value);
                return value as string;
            }
            set {
                this["Type"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the request content type.
        /// </summary>
        public string ContentType {
            get {
                object value;
                TryGetValue("ContentType", out value);
                return value as string;
            }
            set {
                this["ContentType"] = value;
            }
        }
    }
}
