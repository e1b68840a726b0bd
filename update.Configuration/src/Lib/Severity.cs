/*
 * Orders result severities; the implicit values run from Success 0 up to Fatal 4.
 */
namespace update.Configuration.Lib {
public enum Severity {
    Success,
    Info,
    Warning,
    Error,
    Fatal
}
}
