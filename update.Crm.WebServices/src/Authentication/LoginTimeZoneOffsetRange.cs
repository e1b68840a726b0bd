/*
 * One entry of a time zone signature: an offset to UTC in minutes that applies between Start and
 * End.
 */
#pragma warning disable 1591

namespace update.Crm.WebServices.Authentication {
    
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class LoginTimeZoneOffsetRange {
        
        /// <summary>
        /// Stored in minutes, so a one-hour difference has magnitude 60; no range check is made.
        /// </summary>
        private int _offset;
        /// <summary>
        /// Start and End are plain DateTime values with no Kind or Start-before-End check.
        /// </summary>
        private System.DateTime _start;
        private System.DateTime _end;
        
        /// <summary>
        /// Offset to UTC in minutes
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Offset {
            get {
                return this._offset;
            }
            set {
                this._offset = value;
            }
        }
        
        /// <summary>
        /// Start of this offset
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Start {
            get {
                return this._start;
            }
            set {
                this._start = value;
            }
        }
        
        /// <summary>
        /// End of this offset
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime End {
            get {
                return this._end;
            }
            set {
                this._end = value;
            }
        }
    }
}

#pragma warning restore 1591
