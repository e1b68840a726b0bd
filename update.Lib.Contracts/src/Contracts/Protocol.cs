/*
 * Data contract holding a success flag and the log lines of an operation, with value equality over
 * the lines and a copy that owns its own array.
 */
using System;
using System.Runtime.Serialization;

namespace update.Lib.Contracts {
    /// <summary>
    /// The outcome and log lines of a maintenance operation.
    /// </summary>
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    public class Protocol : IEquatable<Protocol>, ICloneable {
        public Protocol() {
        }
        /// <summary>
        /// toClone must not be null. The Lines array is new, but its strings are shared, since
        /// ObjectTools.Clone returns strings as they are.
        /// </summary>
        public Protocol(Protocol toClone) {
            Success = toClone.Success;
            Lines = ObjectTools.Clone(toClone.Lines, ObjectTools.Clone);
        }
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string[] Lines { get; set; }

        public bool Equals(Protocol other) {
            return other != null && Success == other.Success && ObjectTools.Equals(Lines, other.Lines, ObjectTools.Equals);
        }
        public override bool Equals(object obj) {
            return Equals(obj as Protocol);
        }
        public override int GetHashCode() {
            // Two protocols with null Lines are equal and hash alike, since null sequences compare
            // equal and hash to 0.
            return Success.GetHashCode() + ObjectTools.GetHashCode(Lines, ObjectTools.GetHashCode);
        }
        public object Clone() {
            return new Protocol(this);
        }
    }
}
