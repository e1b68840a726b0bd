/*
 * Holds what a client sends to log in: name, password, language, time zone, user agent and a force
 * flag. AuthenticationWebService.Login reads only UserName, Password and Language. A null UserName
 * is what selects either reuse of an existing login or single sign-in.
 */
#pragma warning disable 1591

namespace update.Crm.WebServices.Authentication {
    
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class LoginRequest {
        
        private string _userName;
        private string _password;
        private update.Lib.Contracts.LanguageUid _language;
        /// <summary>
        /// May be null; nothing here requires a time zone.
        /// </summary>
        private LoginTimeZoneInfo _timeZoneInfo;
        private string _userAgent;
        /// <summary>
        /// Defaults to false.
        /// </summary>
        private bool _force;
        
        /// <summary>
        /// Class constructor
        /// </summary>
        public LoginRequest() {
            // Language defaults to LanguageUid.Invalid instead of the type default.
            // DataContractSerializer does not run constructors when deserializing, so this default
            // applies only to requests built in code.
            this._language = update.Lib.Contracts.LanguageUid.Invalid;
        }
        
        /// <summary>
        /// Login name of the user
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this._userName;
            }
            set {
                this._userName = value;
            }
        }
        
        /// <summary>
        /// Password of the user for authentication
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this._password;
            }
            set {
                this._password = value;
            }
        }
        
        /// <summary>
        /// Login language
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public update.Lib.Contracts.LanguageUid Language {
            get {
                return this._language;
            }
            set {
                this._language = value;
            }
        }
        
        /// <summary>
        /// Login Timezone info
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public LoginTimeZoneInfo TimeZoneInfo {
            get {
                return this._timeZoneInfo;
            }
            set {
                this._timeZoneInfo = value;
            }
        }
        
        /// <summary>
        /// User agent for browser info
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserAgent {
            get {
                return this._userAgent;
            }
            set {
                this._userAgent = value;
            }
        }
        
        /// <summary>
        /// Force login (log off other users of the same name)
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Force {
            get {
                return this._force;
            }
            set {
                this._force = value;
            }
        }
    }
}

#pragma warning restore 1591
