/*
 * Holds constant defaults shared across the mobile code, such as page size.
 */
namespace update.Mobile
{
    public static class MobileConstants
    {
        public const int DefaultPageSize = 5;

        public const string UserAgent = "CRM.mobile";
        public const string DefaultSelectActionMenuName = "SHOWRECORD";
    }
}
