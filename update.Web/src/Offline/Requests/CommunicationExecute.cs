/*
 * Starts an offline communication run in the requested direction for one client station, on behalf
 * of the authenticated user. The user name prefers the alias name. Under single sign-in the
 * password stays empty; otherwise the credentials come from creating an authentication ticket for
 * the current session and decrypting it again at once.
 */
using System.Web;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Contracts.Offline;
using update.Lib;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/CommunicationExecute", Scope = "$transient")]
    internal class CommunicationExecute : OfflineRequestBase
    {
        public CommunicationExecute(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            AssertAuthenticated();

            var request = new CommunicationExecuteRequest().FromUrlParameters(Request.Params);
            int requestClientStationNumber = request.ClientStationNumber;
            CommunicationDirection requestCommunicationDirection = request.CommunicationDirection;

            var crmSession = Services.Get<ICrmBaseSession>();
            ICredentials credentials = new Credentials
            {
                UserName = !string.IsNullOrEmpty(crmSession.User.AliasUserName) ? crmSession.User.AliasUserName : crmSession.User.UserName,
                Password = string.Empty,
                Language = LanguageUid.Invalid,
            };
            if (!crmSession.IsSingleSignIn)
            {
                // The decrypted ticket replaces the whole credentials object, including the
                // alias-based user name set above.
                credentials = crmSession.DecryptAuthenticationTicket(crmSession.CreateAuthenticationTicket());
            }

            OfflineServerManager.CommunicationExecute(requestClientStationNumber, credentials.UserName, credentials.Password, requestCommunicationDirection);
        }
    }
}
