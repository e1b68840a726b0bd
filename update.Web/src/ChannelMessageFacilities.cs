/*
 * Holds facility name constants, where Default is null and Customer is the string "Customer".
 */
namespace update.Web
{
    internal static class ChannelMessageFacilities
    {
        public const string Default = null;
        public const string Customer = "Customer";
    }
}
