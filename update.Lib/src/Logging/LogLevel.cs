namespace update.Lib.Logging
{
  /// <summary>
  /// Severity of a log message. Lower values are more severe; a filter logs every level up to its own.
  /// </summary>
  public enum LogLevel
  {
    Disabled = -1,
    None = 0,
    Always = 0,
    Emergency = 1,
    Fatal = 1,
    Alert = 2,
    Critical = 3,
    Error = 4,
    Warning = 5,
    Warn = 5,
    Notice = 6,
    Info = 7,
    Information = 7,
    Verbose = 8,
    Debug = 9,
    Debug2 = 10,
    Diagnostic = 11,
    Development = 11,
    Commands = 12,
    Trace = 13
  }
}
