namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema
{
    /// <summary>
    /// Ids of the CRM info areas the Lyris events touch.
    /// </summary>
    public static class InfoAreaId
    {
        public const string Activity = "AK";
        public const string ActivityExecution = "AD";
        public const string ActivityResponse = "AN";
        public const string ActivityTargetGroup = "AG";
        public const string Company = "FI";
        public const string Human = "PE";
        public const string Mailing = "BR";
        public const string PersonInCompany = "KP";
    }

    /// <summary>
    /// Values of the mailing's result catalog that the Lyris e-mail events set.
    /// </summary>
    public enum ActResult
    {
        Sent = 1,
        Delivered = 2,
        Opened = 3,
        Bounced = 4
    }
}
