/*
 * Pairs a parsed Lyris message's event type with its untyped payload.
 */
namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts
{
    public class ParseMessageResult
    {
        public LyrisEventType LyrisEventType { get; set; }
        public object Data { get; set; }
    }
}
