namespace update.Lib.Logging.Formatters
{
  using System;
  using System.Xml;

  public interface ILogFormatter
  {
    string Name { get; }

    void Create(XmlNode nodeFormatter);

    object Format(LogFacility facility, LogLevel logLevel, string message);

    object Format(LogFacility facility, LogLevel logLevel, string message, Exception ex);
  }

  /// <summary>
  /// How a formatter writes an enum value such as the log level: not at all, by name or by number.
  /// </summary>
  public enum LogEnumValueFormat
  {
    None,
    Name,
    Value
  }
}
