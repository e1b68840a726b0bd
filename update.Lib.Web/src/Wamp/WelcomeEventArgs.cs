/*
 * Carries the id of the welcomed session to event handlers.
 */
using System;

namespace update.Lib.Web.Wamp
{
    public class WelcomeEventArgs : EventArgs
    {
        public WelcomeEventArgs(WampId sessionId) {

            SessionId = sessionId;
        }

        public WampId SessionId { get; private set; }
    }
}
