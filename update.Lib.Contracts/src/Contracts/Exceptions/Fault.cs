using System.Runtime.Serialization;

namespace update.Lib.Contracts.Exceptions {
    /// <summary>
    /// Describes a service fault.
    /// </summary>
    [DataContract(Namespace = "http://schema.vendor.example/services")]
    public class Fault {
        /// <summary>
        /// Gets or sets the error UID.
        /// </summary>
        [DataMember]
        public ErrorUid ErrorUid { get; set; }
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// Returns a string representation.
        /// </summary>
        public override string ToString() {
            // Current culture formatting applies here, unlike the invariant formatting in the
            // exception types.
            return string.Format("ErrorUid: {0}, Message: {1}", ErrorUid, Message);
        }
    }
}
