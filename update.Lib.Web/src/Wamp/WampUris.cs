/*
 * Constant error URIs under the wamp.error prefix, grouped by common, callee and publish-subscribe
 * errors.
 */
namespace update.Lib.Web.Wamp
{
    /// <summary>
    /// Being const, these strings are compiled into each assembly that references them, so a
    /// changed value reaches that assembly only after it is rebuilt.
    /// </summary>
    public static class WampUris
    {
        #region ERRORS
        // COMMON URIS
        public const string ErrorNotAuthorized = "wamp.error.not_authorized";
        public const string ErrorNoSuchRealm = "wamp.error.no_such_realm";
        public const string ErrorSystemShutdown = "wamp.error.system_shutdown";
        public const string ErrorCloseRealm = "wamp.error.close_realm";
        public const string ErrorGoodbyeAndOut = "wamp.error.goodbye_and_out";
        // CALLEE ERRORS
        public const string ErrorNoSuchProcedure = "wamp.error.no_such_procedure";
        // PUBSUB ERRORS
        public const string ErrorNoSuchSubscription = "wamp.error.no_such_subscription";
        // CALLEE ERRORS
        public const string ErrorNoSuchRegistration = "wamp.error.no_such_registration";
        public const string ErrorInvalidArgument = "wamp.error.invalid_argument";
        public const string ErrorInvalidTopic = "wamp.error.invalid_topic";
        public const string ErrorProcedureAlreadyExists = "wamp.error.procedure_already_exists";
        #endregion
    }
}
