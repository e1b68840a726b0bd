/*
 * Carries a user name with an old and a new password as a serializable data contract. Each
 * property only stores and returns its backing field, with no validation.
 */
#pragma warning disable 1591

namespace update.Crm.WebServices.Authentication {
    
    /// <summary>
    /// Members are serialized under this data contract namespace, so changing it changes the XML
    /// that clients must send.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class ChangePasswordRequest {
        
        /// <summary>
        /// No property checks its value, so nulls and empty strings are kept exactly as received.
        /// </summary>
        private string _userName;
        private string _oldPassword;
        private string _newPassword;
        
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
        /// OldPassword
        /// Old password of the login user
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OldPassword {
            get {
                return this._oldPassword;
            }
            set {
                this._oldPassword = value;
            }
        }
        
        /// <summary>
        /// NewPassword
        /// New password for the login user
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string NewPassword {
            get {
                return this._newPassword;
            }
            set {
                this._newPassword = value;
            }
        }
    }
}

#pragma warning restore 1591
