/*
 * Reports the caller's authentication state as XML instead of failing the request. Access-denied,
 * expired-login and invalid-login exceptions from the check are caught and kept, so the handler's
 * 401/403 mapping is not reached for them; any other exception still propagates. The response
 * always has IsAuthenticated and IsSingleSignIn. An authenticated user also gets user name,
 * station number and offline flag from the rep record, and a caught failure adds its error uid
 * and, where available, a message.
 */
using System.Web;
using System.Xml;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/TryAuthenticate", Scope = "$transient")]
    internal class TryAuthenticate : OfflineRequestBase
    {
        private const int RepOfflineFlagFieldId = 115;
        private const int RepStationNumberFieldId = 117;

        public TryAuthenticate(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            // This stays null when the check passes; a non-null value adds the error elements to
            // the response.
            BusinessLogicException authenticationFailureException = null;
            try
            {
                AssertAuthenticated();
            }
            catch (AccessDeniedException ex)
            {
                authenticationFailureException = ex;
            }
            catch (Crm.Contracts.Exceptions.LoginExpiredException ex)
            {
                authenticationFailureException = ex;
            }
            catch (Crm.Contracts.Exceptions.InvalidLoginException ex)
            {
                authenticationFailureException = ex;
            }
            WriteAuthenticateResponse(authenticationFailureException);
        }

        private void WriteAuthenticateResponse(BusinessLogicException ex)
        {
            var crmSession = Services.Get<Crm.Contracts.ICrmBaseSession>();
            // The authenticated flag is read from the session itself and does not depend on
            // whether an exception was caught.
            bool isAuthenticated = crmSession.IsAuthenticated();
            bool isSingleSignIn = crmSession.IsSingleSignIn;

            var response = Response;

            response.Clear();
            response.ContentType = "application/xml";

            using (XmlWriter xmlWriter = XmlWriter.Create(response.Output))
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Response");

                    xmlWriter.WriteElementString("IsAuthenticated", XmlConvert.ToString(isAuthenticated));
                    xmlWriter.WriteElementString("IsSingleSignIn", XmlConvert.ToString(isSingleSignIn));

                    if (isAuthenticated)
                    {
                        // The station number and offline flag come from the user's rep record,
                        // using the field ids in the constants above.
                        Crm.Contracts.BusinessObjects.IBusinessObject rep = crmSession.User.Rep;
                        xmlWriter.WriteElementString("UserName", crmSession.User.UserName);
                        xmlWriter.WriteElementString("StationNumber", rep.Get(RepStationNumberFieldId));
                        xmlWriter.WriteElementString("OfflineUser", XmlConvert.ToString(rep.GetBoolean(RepOfflineFlagFieldId)));
                    }

                    if (ex != null)
                    {
                        // The error uid is always written for a caught failure, even when no
                        // message can be produced.
                        xmlWriter.WriteElementString("ErrorUid", ex.ErrorUid.ToString());
                        // The error message service is optional, so a missing service skips the
                        // message without failing.
                        var errorService = Services.TryGet<update.Lib.Contracts.Services.IErrorMessagesService>();
                        if (errorService != null)
                        {
                            string message = errorService.Get(ex);
                            // Empty or whitespace-only messages are left out of the response.
                            if (!string.IsNullOrWhiteSpace(message))
                            {
                                xmlWriter.WriteElementString("ErrorMessage", message);
                            }
                        }
                    }

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
            }
        }

    }
}
