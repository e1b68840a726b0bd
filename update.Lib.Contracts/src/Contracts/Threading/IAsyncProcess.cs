namespace update.Lib.Contracts.Threading {
    /// <summary>
    /// A background operation kept by the process service under an id.
    /// </summary>
    public interface IAsyncProcess {
        string Id { get; }
        IAsyncOperation AsyncOperation { get; }
        object Tag { get; set; }
    }
}
