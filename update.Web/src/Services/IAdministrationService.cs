/*
 * Declares an administration service that validates user names, builds system info and mails it.
 */
namespace update.Web.Services
{
    public interface IAdministrationService
    {
        bool IsValidUserName(string userName);

        SystemInfo BuildSystemInfo(string userName = null);

        void SendSystemInfoAsMail(string emailAddress, SystemInfo systemInfo);
    }
}
