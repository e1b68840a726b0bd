/*
 * Serves as the entry point: it either runs one command-line operation or, when no operation is
 * given, opens the Windows Forms UI. Main parses options, sets up console logging, and dispatches
 * the operation name through ExecuteOperation. ExecuteOperation adds a file log channel for just
 * that call when a log file is named. The exit code is 0 for help, 2 for a parse error or unknown
 * operation, and 1 when an operation throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using update.Crypto.Ui;
using update.Lib;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Logging.Formatters;
using update.Lib.Logging.Writers;


namespace update.Crypto
{
    internal class Program
    {
        /// <summary>
        /// Holds the options parsed in Main; the private ExecuteOperation overload reads them from
        /// here.
        /// </summary>
        public static CryptoCommandLineOptions Options { get; private set; }

        static void CloseConsole()
        {
            // The console is detached only when the process has one, so the UI runs without a
            // console window.
            if (NativeMethods.GetConsoleWindow() != IntPtr.Zero)
            {
                NativeMethods.FreeConsole();
            }
        }

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
            Options = new CryptoCommandLineOptions();
			try
			{
				Options.Parse(args);
			}
			catch (CommandLineOptionException error)
			{
				Console.Error.WriteLine(error.Message);
				Environment.ExitCode = 2;
			    return;
			}
		    if (Options.ShowUsage)
		    {
		        Options.WriteUsage(Console.Out);
                Environment.ExitCode = 0;
		        return;
		    }
		    // Console logging is set up after help output and parse errors, which write straight
		    // to the console, and before anything logs through Log.Current.
		    InitializeLog();
		    if (string.IsNullOrEmpty(Options.Operation))
		    {
		        CloseConsole();
		        ShowUI();
		        return;
		    }
		    try
		    {
		        switch (Options.Operation)
                {
                    case "ENCRYPTXML":
                        ExecuteOperation(XmlCrypto.Encrypt);
                        break;
                    case "DECRYPTXML":
                        ExecuteOperation(XmlCrypto.Decrypt);
                        break;
                    case "VERIFY":
                        ExecuteOperation(FileCrypto.VerifyFiles);
                        break;
                    case "ENCRYPT":
					    ExecuteOperation(FileCrypto.EncryptFiles);
					    break;
				    case "DECRYPT":
					    ExecuteOperation(FileCrypto.DecryptFiles);
					    break;
                    default:
                        Options.WriteUsage(Console.Out);
                        Environment.ExitCode = 2;
                        break;
				}
		    }
		    catch (Exception error)
		    {
		        Log.Current.Error(LogFacilities.Default, error.Message);
		        // Only the message is logged at error level; the full exception goes to debug
		        // level.
		        Log.Current.Debug(LogFacilities.Default, "Unexpected exception!", error);
                Environment.ExitCode = 1;		        
		    }
		}

        private static void ShowUI()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Main
			{
                Pages = { new EncryptXmlControl(), new DecryptXmlControl(), new EncryptFilesControl(), new DecryptFilesControl() }
			});
        }

        private static void ExecuteOperation(Action<CryptoCommandLineOptions> action)
        {
            ExecuteOperation(Options, action);
        }

        /// <summary>
        /// Callers can run an action with their own options. The file log channel exists only while
        /// the action runs and is unregistered and closed even when the action throws.
        /// </summary>
        public static void ExecuteOperation(CryptoCommandLineOptions options, Action<CryptoCommandLineOptions> action)
        {
            LogChannel fileLog = null;
            if (!string.IsNullOrEmpty(options.LogFile))
            {
                fileLog = CreateFileLog(options.LogFile);
            }
            try
            {
                action(options);
            }
            finally
            {
                if (fileLog != null)
                {
                    Log.Current.UnregisterChannel(fileLog);
                    fileLog.Writer.Close();
                }
            }
        }

        static void InitializeLog()
        {
            // Log.Initialize is called before any channel is registered with Log.Current.
            Log.Initialize();
            var logFormatter = new LogEntryFormatter();
            var console = new ConsoleLogWriter
            {
                UseColors = true,
                Formatter = new ConsoleLogFormatter()
            };
            // The writer is opened before it is wrapped in a channel, and the channel is opened
            // before registration; CreateFileLog follows the same order.
            console.Open("Console");
            var consoleLog = new LogChannel(console, logFormatter);
            consoleLog.Open(null);
            Log.Current.RegisterChannel(consoleLog);
        }

        static LogChannel CreateFileLog(string fileName)
        {
            var folder = Path.GetDirectoryName(fileName);
            // A bare file name such as "run.log" has an empty folder part, so the folder step is
            // skipped.
            if (!string.IsNullOrEmpty(folder))
            {
                FileSystemTools.AssertPath(folder);
            }
            var fileFormatter = new DefaultLogFormatter();
            var fileWriter = new FileLogWriter
            {
                FileName = fileName
            };
            fileWriter.Open("File");
            var fileLog = new LogChannel(fileWriter, fileFormatter);
            fileLog.Open(null);
            Log.Current.RegisterChannel(fileLog);
            return fileLog;
        }

    }
}
