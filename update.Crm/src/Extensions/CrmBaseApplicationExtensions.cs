/*
 * Creates user sessions on a CRM application under a fixed user alias. The session goes either
 * into a session service container the caller supplies or into a fresh one whose lifetime is bound
 * to the session.
 */
using update.Crm.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Contracts;

namespace update.Crm.Extensions
{
    public static class CrmBaseApplicationExtensions
    {
        /// <summary>
        /// The Default alias is passed through. The caller keeps ownership of the supplied
        /// container, and nothing here disposes it.
        /// </summary>
        public static ICrmBaseSession CreateDefaultUserSession(this ICrmBaseApplication application, IServiceContainer sessionContainer)
        {
            return application.CreateSpecialUserSession(sessionContainer, "Default");
        }

        public static ICrmBaseSession CreateDefaultUserSession(this ICrmBaseApplication application)
        {
            return application.CreateSpecialUserSession("Default");
        }

        public static ICrmBaseSession CreateSpecialUserSession(this ICrmBaseApplication application, IServiceContainer sessionContainer, string userAlias = "Special")
        {
            return application.CreateUserSession(sessionContainer, userAlias);
        }

        public static ICrmBaseSession CreateSpecialUserSession(this ICrmBaseApplication application, string userAlias = "Special")
        {
            // A new session container is created here and disposed when the session finishes
            // disposing (its state is Disposed once it has ended its scope in the container).
            IServiceContainer sessionContainer = ServiceContainerFactory.CreateSessionContainer(application.Services);
            ICrmBaseSession newSession = application.CreateUserSession(sessionContainer, userAlias);
            // The handler captures newSession and the container, and disposes the container only
            // on the state change that reaches Disposed. Earlier state changes leave the container
            // alive.
            newSession.StateChanged += (sender, args) => { if (newSession.State == ComponentState.Disposed) sessionContainer.Dispose(); };
            return newSession;
        }
    }
}
