/*
 * Extends the login response with the user's roles, so WhoAmI returns the same user fields plus
 * Roles. LoginResponse declares it as a known type so it can be sent where a LoginResponse is
 * expected.
 */
#pragma warning disable 1591

namespace update.Crm.WebServices.Authentication {
    
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class WhoAmIResponse : LoginResponse {
        
        private update.Crm.Core.Contracts.Role[] _roles;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public update.Crm.Core.Contracts.Role[] Roles {
            get {
                return this._roles;
            }
            set {
                this._roles = value;
            }
        }
    }
}

#pragma warning restore 1591
