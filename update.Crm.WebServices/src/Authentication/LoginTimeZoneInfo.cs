/*
 * Describes a client time zone by its standard name and a signature made of offset ranges. Each
 * range pairs a UTC offset in minutes with the span in which it applies.
 */
#pragma warning disable 1591

namespace update.Crm.WebServices.Authentication {
    
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class LoginTimeZoneInfo {
        
        private string _standardName;
        /// <summary>
        /// May be null or empty; no order or overlap rule among the ranges is enforced here.
        /// </summary>
        private LoginTimeZoneOffsetRange[] _signature;
        
        /// <summary>
        /// Standard name of the time zone
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StandardName {
            get {
                return this._standardName;
            }
            set {
                this._standardName = value;
            }
        }
        
        /// <summary>
        /// Offset ranges of the time zone
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public LoginTimeZoneOffsetRange[] Signature {
            get {
                return this._signature;
            }
            set {
                this._signature = value;
            }
        }
    }
}

#pragma warning restore 1591
