namespace update.Lib.Contracts {
    /// <summary>
    /// Severity of a message, ordered like syslog: a lower value is more severe.
    /// </summary>
    public enum Severity {
        NotSet = 0,
        Error = 3,
        Warning = 4,
        Success = 5,
        Info = 6,
        Information = Info,
        Debug = 7
    }
}
