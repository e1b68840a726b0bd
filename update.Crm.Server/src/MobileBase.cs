namespace update.Crm.Server
{
    /// <summary>Numbers of the core texts that the to-do jobs write into their result messages.</summary>
    internal static class MobileBase
    {
        internal enum Texts
        {
            ResultOk = 18120,
            ErrorProtocolling = 18121
        }
    }
}
