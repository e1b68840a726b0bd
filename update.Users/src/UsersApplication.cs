using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Logging;
using update.Lib.Logging.Formatters;
using update.Lib.Logging.Writers;
using update.Users.Interfaces;

namespace update.Users
{
    /// <summary>
    /// utility application to create and encrypt users files
    /// goes running WinForms if called without an operation, console mode if an operation is given (example for command line: /Action:SET /UserName:&lt;user&gt; /Password:&lt;password&gt;)
    /// </summary>
    internal class UsersApplication
    {
        /// <summary>
        /// starts the application with the given command line arguments
        /// </summary>
        /// <param name="arguments">command line arguments to app</param>
        public virtual void Run([NotNull] string[] arguments)
        {
            // Options are parsed before any log is set up, so parse errors go straight to standard
            // error.
            IUsersCommandLineOptions options = UsersResolver.Get<IUsersCommandLineOptions>();

            try
            {
                options.Parse(arguments);
            }
            catch (CommandLineOptionException commandLineException)
            {
                // Bad arguments exit with code 2, the same code RunAction uses for an unknown
                // operation.
                ConsoleError.WriteLine(commandLineException.Message);
                ExitCode = 2;
                return;
            }

            // Usage ends the run before the log is set up or any users file is created.
            if (options.ShowUsage)
            {
                options.WriteUsage(Console);
                ExitCode = 0;
                return;
            }

            // The log is registered before the users file is created and the operation runs, so
            // the catch below can write to the coloured console.
            InitializeLog();

            IUsersTools usersTools = UsersResolver.Get<IUsersTools>();
            IUsersFile users = usersTools.CreateInstance(options);

            try
            {
                // A null or empty operation opens the editor. Any other value, including an
                // unknown one, goes to RunAction.
                if (string.IsNullOrEmpty(options.Operation))
                    RunGui(users, options.KeyName);
                else
                    RunAction(users, options, usersTools);
            }
            catch (Exception exception)
            {
                // Only the message is logged as an error, and the full exception goes to debug.
                // Exit code 1 marks a failed operation, distinct from 2 for bad arguments.
                ILogExtensions log = UsersResolver.Get<ILogExtensions>();
                log.Error(LogFacilities.Default, exception.Message);
                log.Debug(LogFacilities.Default, "Unexpected exception!", exception);
                ExitCode = 1;
            }

        }

        /// <summary>
        /// executes the operation specified in options
        /// </summary>
        /// <param name="users">the users instance file to operate on</param>
        /// <param name="options">application options</param>
        /// <param name="usersTools">collection of tools to operate on files</param>
        public virtual void RunAction([NotNull] IUsersFile users, [NotNull] IUsersCommandLineOptions options, [NotNull] IUsersTools usersTools)
        {
            // Names match exactly and by case. For example, "set" falls to default, prints usage
            // and exits with 2.
            switch (options.Operation)
            {
                case "SET":
                    usersTools.SetUser(users, options);
                    break;
                case "ENCRYPT":
                    usersTools.Encrypt(users, options);
                    break;
                case "DECRYPT":
                    usersTools.Decrypt(users, options);
                    break;
                default:
                    options.WriteUsage(Console);
                    ExitCode = 2;
                    break;
            }
        }


        /// <summary>
        /// starts the UI for the given users with focus to the user defined by keyName
        /// </summary>
        /// <param name="users">instance file of users to work with</param>
        /// <param name="keyName">name of user to focus</param>
        public virtual void RunGui(IUsersFile users, string keyName)
        {
            // The console is detached before any form exists, so no console window stays open
            // behind the editor.
            CloseConsole();

            // Visual styles only take effect when enabled before the first control is created, so
            // this must precede resolving the view.
            this.EnableVisualStyles();

            IUsersView usersView = UsersResolver.Get<IUsersView>();
            usersView.InitializeView(users, keyName);

            // This blocks in the message loop until the form closes.
            Run((Form) usersView.FindForm());
        }

        /// <summary>
        /// initializes the log to console
        /// </summary>
        /// <returns>log extensions interface</returns>
        public virtual ILogExtensions InitializeLog()
        {
            // initialize log(s)
            var log = UsersResolver.Get<ILogExtensions>();
            // The log is initialized before any channel is registered on it.
            log.Initialize();

            LogEntryFormatter formatter = UsersResolver.Get<LogEntryFormatter>();

            ConsoleLogWriter consoleLogWriter = UsersResolver.Get<ConsoleLogWriter>();
            consoleLogWriter.Formatter = UsersResolver.Get<ConsoleLogFormatter>();
            consoleLogWriter.UseColors = true;
            consoleLogWriter.Open("Console");
            log.RegisterChannel(consoleLogWriter, formatter);

            return log;
        }

        /// <summary>
        /// closes the console window
        /// </summary>
        /// <remarks>
        /// we don't want the console window to show when in winforms mode
        /// </remarks>
        public virtual void CloseConsole()
        {
            INativeMethods nativeMethods = UsersResolver.Get<INativeMethods>();
            // GetConsoleWindow returns zero when no console is attached, and then there is nothing
            // to free.
            if (nativeMethods.GetConsoleWindow() != IntPtr.Zero)
                nativeMethods.FreeConsole();
        }

        ///<summary>
        ///get the text writer to use for console output
        ///</summary>
        [ExcludeFromCodeCoverage]
        public virtual TextWriter Console
        {
            get { return System.Console.Out; }
        }

        ///<summary>
        ///get the text writer to use for console error output
        ///</summary>
        [ExcludeFromCodeCoverage]
        public virtual TextWriter ConsoleError
        {
            get { return System.Console.Error; }
        }

        ///<summary>
        ///gets or sets the exit code
        ///</summary>
        [ExcludeFromCodeCoverage]
        public virtual int ExitCode
        {
            // The process returns this value when Main ends, so setting it replaces a call to
            // exit.
            get { return Environment.ExitCode; }
            set { Environment.ExitCode = value; }
        }

        /// <summary>
        /// configures the system for visual styles
        /// </summary>
        [ExcludeFromCodeCoverage]
        public virtual void EnableVisualStyles()
        {
            Application.EnableVisualStyles();
        }

        /// <summary>
        /// runs the given form
        /// </summary>
        /// <param name="form">form to run</param>
        [ExcludeFromCodeCoverage]
        public virtual void Run(Form form)
        {
            Application.Run(form);
        }
    }
}
