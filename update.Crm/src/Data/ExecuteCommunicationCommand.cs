/*
 * Runs an external communication executable and, when asked, compresses the files it left in the
 * "out" subfolder of LocalFolder. A static semaphore shared by every instance caps how many of
 * these runs happen at once. The first constructor call creates the semaphore with the count held
 * in _maxSyncProcesses, so SetMaxSyncProcesses only takes effect before that. Execute resolves and
 * checks the executable path and builds the start info. It then takes a slot, starts the process,
 * waits for it, and turns a nonzero exit code into a BusinessLogicException.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.IO;
using update.Lib.Logging;

namespace update.Crm.Data {
    public class ExecuteCommunicationCommand : ICommand {
        private readonly LogFacility _logFacility;

        /// <summary>
        /// Shared by all instances and created once, under _initSyncResourceLock, by the first
        /// constructor that runs.
        /// </summary>
        private static Semaphore _syncResource;
        /// <summary>
        /// Read only when the semaphore is created, so later changes have no effect on it.
        /// </summary>
        private static int _maxSyncProcesses = 10;
        private static readonly object _initSyncResourceLock = new object();
        public int StationNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string LocalFolder { get; set; }
        public string Arguments { get; set; }
        public string ExecutablePath { get; set; }
        public bool Compress { get; set; }
        public bool WaitUntilAllCommunicationProcessesEnd { get; set; }

        /// <summary>
        /// Sets the maximum number of simultaneously running synchonization jobs.
        /// </summary>
        /// <param name="value">Maximum value of simultaneously running jobs</param>
        /// <remarks>Method should be used ones before instanciating the command.
        ///          Otherwise an exception will be thrown.</remarks>
        public static void SetMaxSyncProcesses(int value) {
            // This check does not take _initSyncResourceLock, unlike the creation in the
            // constructor.
            if (_syncResource != null) {
                //semaphore has been alreay created
                throw new ArgumentException("Can not set number of maximum synchronization processes! The semaphore has already been instantiated!");
            }
            _maxSyncProcesses = value;
        }

        public ExecuteCommunicationCommand(LogFacility logFacility) {
            if (logFacility == null) {
                throw new ArgumentNullException("logFacility");
            }
            _logFacility = logFacility;
            lock (_initSyncResourceLock) {
                if (_syncResource != null) {
                    return;
                }
                // The initial count equals the maximum, so every slot starts free; with the
                // default of 10, an eleventh concurrent run blocks in WaitOne.
                _syncResource = new Semaphore(_maxSyncProcesses, _maxSyncProcesses);
            }
        }

        public void Execute() {
            ExecuteCommunicationProcess();
            // Compression runs only after a successful run, because ExecuteCommunicationProcess
            // throws on a nonzero exit code.
            if (!Compress) {
                return;
            }
            if (String.IsNullOrEmpty(LocalFolder)) {
                return;
            }
            // Only files directly inside the "out" subfolder are compressed; Directory.GetFiles
            // throws if that folder does not exist.
            foreach (var file in Directory.GetFiles(Path.Combine(LocalFolder, "out"))) {
                CompressionTools.CompressFile(file);
            }
        }

        void ExecuteCommunicationProcess() {
            if (String.IsNullOrEmpty(ExecutablePath)) {
                // An empty path is reported with ArgumentNullException as well.
                throw new ArgumentNullException("ExecutablePath");
            }
            // The path is resolved and checked before a slot is taken, so a missing executable
            // never occupies a slot.
            var info = GetProcessStartInfo(ExecutablePath, Arguments);
            Log.Current.Info(_logFacility, String.Format(CultureInfo.CurrentCulture,
                "Starting communication at '{0}' using station number '{1}'.", ExecutablePath, StationNumber));
            // The slot is held from start until exit, or until every "mmco" process has ended if
            // that option is set. The slot is released even if an exception occurs.
            _syncResource.WaitOne();
            Process process;
            try {
                process = Process.Start(info);
                process.WaitForExit();
                if (WaitUntilAllCommunicationProcessesEnd) {
                    WaitForCommunicationProcessesToEnd();
                }
            } finally {
                _syncResource.Release();
            }
            // ExitCode is read after the slot is released; the process has already exited by then.
            var exitCode = process.ExitCode;
            Log.Current.Info(_logFacility, String.Format(CultureInfo.CurrentCulture,
                "Communication returned with exit code '{0}'.", exitCode));
            if (exitCode != 0) {
                throw new BusinessLogicException(ErrorUid.Unspecified,
                    String.Format(CultureInfo.InvariantCulture, "The communication module failed with return code {0}.", exitCode));
            }
        }

        private static void WaitForCommunicationProcessesToEnd() {
            while (true) {
                // Each pass sleeps five seconds first, so this wait lasts at least five seconds
                // even when no "mmco" process is running. It blocks on the first match only and
                // then queries again, until none remain.
                Thread.Sleep(5000);
                var processes = Process.GetProcessesByName("mmco");
                if (processes.Length == 0) {
                    break;
                }
                processes[0].WaitForExit();
            }
        }

        ProcessStartInfo GetProcessStartInfo(string executable, string arguments) {
            if (!Path.IsPathRooted(executable)) {
                // A relative path is resolved against the application base directory, not the
                // current directory.
                executable = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, executable);
            }
            if (!File.Exists(executable)) {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    "The communication executable '{0}' does not exist.", executable));
            }
            var info = new ProcessStartInfo(executable);
            if (arguments != null) {
                // Arguments is a composite format string: {0} is the user name, {1} the password
                // (empty when null), {2} the station number. For example "/u:{0} /s:{2}" with
                // station 7 yields "/u:<name> /s:7". Literal braces must be doubled.
                info.Arguments = String.Format(CultureInfo.CurrentCulture, arguments, UserName, Password ?? String.Empty, StationNumber);
            }
            // The working directory comes from the path resolved against the application base.
            info.WorkingDirectory = Path.GetDirectoryName(executable);
            info.WindowStyle = ProcessWindowStyle.Minimized;
            return info;
        }
    }
}
