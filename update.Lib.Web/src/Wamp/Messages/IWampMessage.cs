namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Represents Wamp Message
    /// </summary>
    public interface IWampMessage
    {
        /// <summary>
        /// Message Type
        /// </summary>
        MessageType MessageType { get; }
    }
}
