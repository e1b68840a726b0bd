/*
 * Writes log messages to a Windows event log, creating the EventLog on the first non-null message
 * from the source, machine and log names read in Open. A structured LogEntry keeps its level,
 * mapped to an entry type, and has any exception text appended. Any other message is written as
 * Information. Close releases the EventLog, and the next Write creates a new one.
 */
namespace update.Lib.Logging.Writers
{
  using System;
  using System.Diagnostics;
  using System.Xml;
  using Formatters;

  public class EventLogWriter : LogWriterBase
  {
    private EventLog _eventLog;

    public string SourceName { get; set; }

    public string MachineName { get; set; }

    public string LogName { get; set; }

    public override void Open(XmlNode settingsNode)
    {
      // The base Open requires the node and sets Name; attributes that are absent leave these
      // properties null, and CreateEventLog resolves them.
      base.Open(settingsNode);
      var attribute = settingsNode.Attributes["sourceName"];
      SourceName = attribute == null ? null : attribute.Value;
      attribute = settingsNode.Attributes["machineName"];
      MachineName = attribute != null ? attribute.Value : null;
      attribute = settingsNode.Attributes["logName"];
      LogName = attribute != null ? attribute.Value : null;
    }

    public override void Write(object message)
    {
      if (message == null)
      {
        return;
      }

      if (_eventLog == null)
      {
        // The check is repeated under a lock on the writer so that concurrent first writes create
        // a single EventLog.
        lock (this)
        {
          if (_eventLog == null)
          {
            _eventLog = CreateEventLog();
          }
        }
      }

      var logEntry = message as LogEntry;

      if (logEntry != null)
      {
        var msg = (logEntry.Message ?? string.Empty);
        if (logEntry.Exception != null)
        {
          msg += "---------------------------------------\r\n" + logEntry.Exception;
        }
        _eventLog.WriteEntry(msg, ToEventLogEntryType(logEntry.LogLevel));
        return;
      }

      var messageString = message as string ?? message.ToString();
      // Plain messages always use event id 1 and the Information type, whatever level they were
      // logged at.
      _eventLog.WriteEntry(messageString, EventLogEntryType.Information, 1);
    }

    public override void Close()
    {
      if (_eventLog != null)
      {
        _eventLog.Close();
        _eventLog = null;
      }
    }

    private EventLog CreateEventLog()
    {
      // Empty names fall back to a fixed log name, the local machine name and the source
      // "default".
      var logName = string.IsNullOrEmpty(LogName) ? "update.crm" : LogName;
      var machineName = string.IsNullOrEmpty(MachineName) ? Environment.MachineName : MachineName;
      var sourceName = string.IsNullOrEmpty(SourceName) ? "default" : SourceName;
      return new EventLog(logName, machineName, sourceName) { EnableRaisingEvents = false };
    }

    private static EventLogEntryType ToEventLogEntryType(LogLevel level)
    {
      switch (level)
      {
        case LogLevel.Alert:
        case LogLevel.Critical:
        case LogLevel.Emergency:
        case LogLevel.Error:
          return EventLogEntryType.Error;
        case LogLevel.Warning:
        case LogLevel.Notice:
          return EventLogEntryType.Warning;
        // Any other level, including Debug, is written as Information.
        default:
          return EventLogEntryType.Information;
      }
    }
  }
}
