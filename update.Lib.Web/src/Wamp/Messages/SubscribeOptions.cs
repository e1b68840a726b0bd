namespace update.Lib.Web.Wamp.Messages
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="SubscribeOptions" />
    /// </summary>
    public class SubscribeOptions
    {
    }
}
