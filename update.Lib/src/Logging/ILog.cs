namespace update.Lib.Logging
{
  using System;

  public interface ILog
  {
    void Write(LogFacility facility, LogLevel logLevel, string message);

    void Write(LogFacility facility, LogLevel logLevel, string message, Exception ex);
  }

  public interface IIsLogged
  {
    bool IsLogged(LogFacility facility, LogLevel logLevel);

    bool IsLogged(object message);
  }

  public interface IFacilityLog
  {
    void Write(LogLevel logLevel, string message);

    void Write(LogLevel logLevel, string message, Exception ex);
  }

  public interface IFacilityLogWithIsLogged : IFacilityLog
  {
    bool IsLogged(LogLevel logLevel);

    bool IsLogged(object message);
  }

  public interface ILogWriter
  {
    string Name { get; }

    void Open(System.Xml.XmlNode settingsNode);

    void Write(object message);

    void Close();
  }

  public interface ISuspendableLogWriter : ILogWriter
  {
    void Suspend();

    void Resume();
  }
}
