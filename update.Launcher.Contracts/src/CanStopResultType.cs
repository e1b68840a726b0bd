namespace update.Launcher.Contracts
{
    /// <summary>
    /// Answer an IStopAware component gives when the launcher asks whether it may close.
    /// </summary>
    public enum CanStopResultType
    {
        /// <summary>
        /// El cierre del launcher no está permitido.
        /// </summary>
        Rejection,

        /// <summary>
        /// El cierre del launcher está permitido.
        /// </summary>
        Confirmation
    }
}
