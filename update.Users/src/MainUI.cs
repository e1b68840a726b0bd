using System;

namespace update.Users
{
    /// <summary>
    /// main user interface class used on CommandLine or WinForms
    /// </summary>
    static class MainUI
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static internal void Main(string[] arguments)
        {
            // STAThread above is required by Windows Forms. The outcome reaches the caller only
            // through Environment.ExitCode.
            UsersResolver.Get<UsersApplication>().Run(arguments);
        }
    }
}
