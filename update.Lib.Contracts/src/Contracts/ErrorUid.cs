using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace update.Lib.Contracts {
    /// <summary>
    /// An error id: a facility and a code within it. Code 0 is success. The string form is "facility:code".
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schema.vendor.example/services")]
    public struct ErrorUid : IEquatable<ErrorUid> {
        /// <summary>The success value.</summary>
        public static readonly ErrorUid Success = new ErrorUid();
        /// <summary>The unspecified error of update.Lib.</summary>
        public static readonly ErrorUid Unspecified = From("update.Lib", int.MaxValue);

        [DataMember(Name = "Facility")]
        private string _facility;
        [DataMember(Name = "Code")]
        private int _code;

        /// <summary>Creates an error id.</summary>
        public static ErrorUid From(string facility, int code) {
            return new ErrorUid { _facility = facility, _code = code };
        }
        /// <summary>Parses the string form "facility:code"; a bare number is a code of update.Lib.</summary>
        public static ErrorUid From(string value) {
            if (string.IsNullOrEmpty(value)) {
                return Success;
            }
            var index = value.LastIndexOf(':');
            var code = int.Parse(index < 0 ? value : value.Substring(index + 1), NumberStyles.Integer, CultureInfo.InvariantCulture);
            return From(index < 0 ? "update.Lib" : value.Substring(0, index), code);
        }
        /// <summary>Gets the facility.</summary>
        public string Facility {
            get { return _facility; }
        }
        /// <summary>Gets the code.</summary>
        public int Code {
            get { return _code; }
        }
        /// <summary>Gets a value indicating whether this is success.</summary>
        public bool IsSuccess {
            get { return _code == 0; }
        }
        public override string ToString() {
            return IsSuccess ? "0" : string.Format(CultureInfo.InvariantCulture, "{0}:{1}", _facility, _code);
        }
        public bool Equals(ErrorUid other) {
            return _code == other._code && (IsSuccess || string.Equals(_facility, other._facility, StringComparison.Ordinal));
        }
        public override bool Equals(object obj) {
            return obj is ErrorUid && Equals((ErrorUid)obj);
        }
        public override int GetHashCode() {
            return IsSuccess ? 0 : _code ^ (_facility == null ? 0 : _facility.GetHashCode());
        }
        public static bool operator ==(ErrorUid left, ErrorUid right) {
            return left.Equals(right);
        }
        public static bool operator !=(ErrorUid left, ErrorUid right) {
            return !left.Equals(right);
        }
    }
}
