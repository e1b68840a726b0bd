namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts
{
    /// <summary>
    /// Kind of a Lyris Sync Middleware event; Unknown marks a message that could not be parsed or mapped.
    /// </summary>
    public enum LyrisEventType
    {
        Unknown,
        ContactUpdate,
        RecipientsData,
        DeliveryStatus,
        EmailOpen,
        ClickedDetails,
        BounceDetails,
        MessageDeleted,
        SegmentGenerated
    }
}
