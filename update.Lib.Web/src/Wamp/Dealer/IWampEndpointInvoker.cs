using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp.Dealer
{
    /// <summary>
    /// The WampEndpointInfo implementation with the actual functionallity to invoke the function
    /// </summary>
    public interface IWampEndpointInvoker : IWampEndpointInfo
    {
        /// <summary>
        /// Returns the message to send back, such as a result or error, for the given call.
        /// </summary>
        IWampMessage Invoke(IWampConnection connection, CallMessage message);
    }
}
