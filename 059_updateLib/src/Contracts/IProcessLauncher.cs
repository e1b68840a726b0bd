namespace update.Lib.Contracts {
    /// <summary>
    /// Runs a program and returns what it reports.
    /// </summary>
    public interface IProcessLauncher {
        object ExecuteRemoteProcess(string processPath, string arguments, string resultPrefix);
    }
}
