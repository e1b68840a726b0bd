#pragma warning disable 1591

namespace update.Crm.WebServices.Authentication {
    
    /// <summary>
    /// This known type lets a WhoAmIResponse travel wherever a LoginResponse is declared.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(WhoAmIResponse))]
    [global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(WhoAmIResponse))]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class LoginResponse {
        
        private string _userName;
        private int _repId;
        private bool _isSuperUser;
        /// <summary>
        /// True when Login skipped the login because there was no user name and a user was already
        /// set.
        /// </summary>
        private bool _alreadyLoggedIn;
        /// <summary>
        /// True only when single sign-on was chosen, which needs a request with no user name.
        /// </summary>
        private bool _isSingleSignIn;
        /// <summary>
        /// Taken from the session after the login, not copied from the request.
        /// </summary>
        private update.Lib.Contracts.LanguageUid _language;
        
        /// <summary>
        /// UserName
        /// Login name of the login user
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
        /// RepID
        /// Rep ID of the login user
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RepId {
            get {
                return this._repId;
            }
            set {
                this._repId = value;
            }
        }
        
        /// <summary>
        /// IsSuperUSer
        /// flag for supoerUser of the login user
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSuperUser {
            get {
                return this._isSuperUser;
            }
            set {
                this._isSuperUser = value;
            }
        }
        
        /// <summary>
        /// Indicates whether the login was not necessary as the session was already logged in.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool AlreadyLoggedIn {
            get {
                return this._alreadyLoggedIn;
            }
            set {
                this._alreadyLoggedIn = value;
            }
        }
        
        /// <summary>
        /// Indicates whether the login used single sign on (SSO).
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSingleSignIn {
            get {
                return this._isSingleSignIn;
            }
            set {
                this._isSingleSignIn = value;
            }
        }
        
        /// <summary>
        /// Language
        /// Language of the login user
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
    }
}

#pragma warning restore 1591
