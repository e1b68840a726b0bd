namespace update.Lib.Contracts {
    /// <summary>
    /// Runs a program and returns what it reports.
    /// </summary>
    public interface IProcessLauncher : System.IDisposable {
        object ExecuteRemoteProcess(string processPath, string arguments, string resultPrefix);
    }
}
