/*
 * Creates home, login settings and session startup models, and runs login and logout.
 */
using update.Mobile.Models;

namespace update.Mobile.Services
{
    public interface IHomeService
    {
        HomeIndex CreateHome(string name, int tab);
        LoginSettings CreateLoginSettings();
        void Login();
        void Login(Login model);
        void Logout();
        SessionStartupData CreateSessionStartupData();
    }
}
