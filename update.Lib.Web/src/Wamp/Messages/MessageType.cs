namespace update.Lib.Web.Wamp.Messages
{
    /*
     * NOTE: To support some codification styles (e.g. Sequence of all available message types) it's informed even the currently unused message types below.
     */
    public enum MessageType
    {
        #region None

        /// <summary>
        /// None marks an unparsed or unknown message type.
        /// </summary>
        None = 0,

        #endregion

        #region Session Layer

        /// <summary>
        /// These numeric codes are the values on the wire, so the numbers must not be renumbered;
        /// gaps are deliberate.
        /// </summary>
        Hello = 1,
        Welcome = 2,
        Abort = 3,
        Goodbye = 6,

        #endregion

        #region Error Layer

        Error = 8,

        #endregion

        #region Broking Layer

        Publish = 16,
        Published = 17,

        #endregion

        #region Broking Layer

        Subscribe = 32,
        Subscribed = 33,
        Unsubscribe = 34,
        Unsubscribed = 35,
        Event = 36,

        #endregion

        #region Routing Layer

        Call = 48,
        Result = 50,

        #endregion

        #region Identification Layer

        /// <summary>
        /// Codes from 80 upward are extensions of this server for authorization, not part of the
        /// standard set.
        /// </summary>
        RequestUserAuthorization = 80,
        Unauthorized = 81,
        InvalidToken = 82

        #endregion
    }
}
