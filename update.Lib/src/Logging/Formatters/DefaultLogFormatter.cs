using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

using update.Lib.Contracts.Exceptions;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;

namespace update.Lib.Logging.Formatters
{
  /// <summary>
  /// Implements a simple custom log formatter. 
  /// This log formatter creates log messages in form of character strings by combining several, separable information:
  /// <code>[<date>;][<ticks>;][<facility>;][<log-level>;][<memory>;][<process-id>;][<thread-id>;][<cpu>;]<message></code>
  /// </summary>
  public class DefaultLogFormatter : ILogFormatter, IDisposable
  {
    #region constants and fields

    protected const string Separator = ";";

    private int _lastTicks;

    /// <summary>
    /// Shared instance with the constructor defaults; its Name "$Default" is fixed here because
    /// Name has only a private setter.
    /// </summary>
    public static readonly DefaultLogFormatter Default = new DefaultLogFormatter
    {
      Name = "$Default"
    };

    /// <summary>
    /// The "d" standard format uses ShortDatePattern, so a date entry renders as date and time
    /// split by the separator, e.g. "2014.03.07;09:15:02".
    /// </summary>
    protected static readonly DateTimeFormatInfo DateTimeFormat = new DateTimeFormatInfo
    {
      ShortDatePattern = "yyyy.MM.dd;HH:mm:ss"
    };

    private static readonly DateTimeFormatInfo _dateTimeFormatWithMillis = new DateTimeFormatInfo
    {
      ShortDatePattern = "yyyy.MM.dd;HH:mm:ss.fff"
    };

    private PerformanceCounter _cpuCounter;

    private readonly int _processId = -1;

    #endregion

    #region constructors

    /// <summary>
    /// Defaults: date, ticks, facility, level by name, process id and exceptions on; millis,
    /// memory, thread id, user and CPU off.
    /// </summary>
    public DefaultLogFormatter()
    {
      LogDate = true;
      LogMillis = false;
      LogException = true;
      LogFacility = true;
      LogLevelFormat = LogEnumValueFormat.Name;
      LogTicks = true;
      LogProcessId = true;
      LogUser = false;

      _processId = Process.GetCurrentProcess().Id;
      // Starts the tick baseline so the first line's delta counts from construction rather than
      // from system start.
      _lastTicks = Environment.TickCount;
    }

    #endregion

    #region properties

    /// <summary>
    /// Gets or sets a value indicating wheter the date of a log entry should be logged.
    /// </summary>
    public bool LogDate { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter the date of a log entry should be logged including milliseconds.
    /// </summary>
    public bool LogMillis { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter exceptions should be logged.
    /// </summary>
    public bool LogException { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter the log facility should be logged.
    /// </summary>
    public bool LogFacility { get; set; }

    /// <summary>
    /// Gets or sets the log level format (Name or Value) that should be logged.
    /// </summary>
    public LogEnumValueFormat LogLevelFormat { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter memory consumption should be logged.
    /// </summary>
    public bool LogMemory { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter the current process id initiating the log 
    /// entry should be logged.
    /// </summary>
    public bool LogProcessId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter the current thread id initiating the log 
    /// entry should be logged.
    /// </summary>
    public bool LogThreadId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter the diagnostics ticks of a log entry should be logged.
    /// </summary>
    public bool LogTicks { get; set; }

    /// <summary>
    /// Gets or sets a value indicating wheter the name of the current user initiating the log 
    /// entry should be logged.
    /// </summary>
    public bool LogUser { get; set; }

    /// <summary>
    /// Gets the name of the formatter.
    /// </summary>
    public string Name { get; private set; }

    #endregion

    #region public methods

    /// <summary>
    /// Creates a formatter instance using the specified xml node.
    /// </summary>
    /// <param name="nodeFormatter">The xml node used to instantiate a formatter instance.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="nodeFormatter"/> is <see langword="null"/>.</exception>
    public virtual void Create(XmlNode nodeFormatter)
    {
      // Create() runs first so the tick baseline resets on every reconfiguration, before any
      // attribute is read.
      Requires.NotNull(nodeFormatter, "nodeFormatter");

      Create();

      XmlAttributeCollection attributes = nodeFormatter.Attributes;
      // A node without attributes keeps all current settings and leaves Name unchanged.
      if (attributes == null) return;

      XmlAttribute attr = attributes["name"];
      // Name is the only mandatory attribute; every flag attribute is optional and keeps its
      // current value when absent.
      if (attr == null || attr.Value.Length <= 0)
      {
        throw new ArgumentException("Missing or empty attribute 'name'.", "nodeFormatter");
      }

      Name = attr.Value;

      attr = attributes["logDate"];
      // Boolean.Parse accepts only "true" or "false" in any case and throws FormatException
      // otherwise, aborting the rest of the configuration.
      if (attr != null) LogDate = Boolean.Parse(attr.Value);

      attr = attributes["logMillis"];
      if (attr != null) LogMillis = Boolean.Parse(attr.Value);

      attr = attributes["logTicks"];
      if (attr != null) LogTicks = Boolean.Parse(attr.Value);

      attr = attributes["logProcessId"];
      if (attr != null) LogProcessId = Boolean.Parse(attr.Value);

      attr = attributes["logThreadId"];
      if (attr != null) LogThreadId = Boolean.Parse(attr.Value);

      attr = attributes["logFacility"];
      if (attr != null) LogFacility = Boolean.Parse(attr.Value);

      attr = attributes["logLevelFormat"];
      if (attr != null) LogLevelFormat = (LogEnumValueFormat)Enum.Parse(typeof(LogEnumValueFormat), attr.Value);

      attr = attributes["logException"];
      if (attr != null) LogException = Boolean.Parse(attr.Value);

      attr = attributes["logMemory"];
      if (attr != null) LogMemory = Boolean.Parse(attr.Value);

      // Any counter from an earlier Create call is released, so CPU logging stays off unless this
      // node enables it again.
      if (_cpuCounter != null)
      {
        _cpuCounter.Dispose();
        _cpuCounter = null;
      }

      attr = attributes["logCpu"];
      if (attr != null && Boolean.Parse(attr.Value))
      {
        try
        {
          var cpuCounter = new PerformanceCounter
          {
            CategoryName = "Processor",
            CounterName = "% Processor Time",
            InstanceName = "_Total"
          };

          // The first NextValue of a rate counter always returns 0, so one call primes it and
          // later log lines show real load.
          cpuCounter.NextValue();

          _cpuCounter = cpuCounter;
        }
        catch (InvalidOperationException) { }
        catch (System.UnauthorizedAccessException) { }
      }

      attr = attributes["logUser"];
      if (attr != null) LogUser = Boolean.Parse(attr.Value);
    }

    /// <summary>
    /// Formats the information for a specific log entry using the specified log message.
    /// </summary>
    /// <param name="message">The log message to format.</param>
    /// <returns>A string or another type, depending on the implementation.</returns>
    public object Format(LogFacility facility, LogLevel logLevel, string message)
    {
      return Format(facility, logLevel, message, null);
    }

    /// <summary>
    /// Formats the information for a specific log entry using the specified log message and the exception.
    /// </summary>
    /// <param name="message">The log message to format.</param>
    /// <param name="ex">The exception to format.</param>
    /// <returns>A string or another type, depending on the implementation.</returns>
    public virtual object Format(LogFacility facility, LogLevel logLevel, string message, Exception ex)
    {
      var log = new StringBuilder();

      // LogMillis takes precedence over LogDate; with it set the date is written even when LogDate
      // is false.
      if (LogMillis)
      {
        log.Append(DateTime.Now.ToString("d", _dateTimeFormatWithMillis));
        log.Append(Separator);
      }
      else if (LogDate)
      {
        log.Append(DateTime.Now.ToString("d", DateTimeFormat));
        log.Append(Separator);
      }

      if (LogTicks)
      {
        int ticks = Environment.TickCount;
        // Logs milliseconds elapsed since the previous line from this formatter, right-aligned in
        // 8 characters, e.g. a TickCount of 10500 after 10250 logs "     250". TickCount wraps
        // after about 24.9 days, but the int subtraction still gives the right delta across the
        // wrap.
        log.AppendFormat("{0,8}", ticks - _lastTicks);
        // Not synchronized; concurrent callers can read the same baseline and both log a delta
        // measured from it.
        _lastTicks = ticks;
        log.Append(Separator);
      }

      if (LogFacility)
      {
        log.AppendFormat("{0,-20}", facility);
        log.Append(Separator);
      }

      // Any LogLevelFormat other than Name or Value omits the level column.
      if (LogEnumValueFormat.Name == LogLevelFormat)
      {
        // Padded to 7 characters so level names line up in the column.
        log.AppendFormat("{0,-7}", logLevel);
        log.Append(Separator);
      }
      else if (LogEnumValueFormat.Value == LogLevelFormat)
      {
        log.Append((int)logLevel);
        log.Append(Separator);
      }

      if (LogMemory)
      {
        log.AppendFormat("{0,10}", Environment.WorkingSet);
        log.Append(Separator);
      }

      if (LogProcessId)
      {
        log.AppendFormat("{0,8}", _processId);
        log.Append(Separator);
      }

      if (LogThreadId)
      {
        log.AppendFormat("{0,8}", Thread.CurrentThread.ManagedThreadId);
        log.Append(Separator);
      }

      // CPU is controlled only by whether a counter exists; there is no separate flag to test.
      if (_cpuCounter != null)
      {
        log.AppendFormat("{0,-3}", _cpuCounter.NextValue());
        log.Append(Separator);
      }

      if (LogUser)
      {
        string userName = GetUserName();
        // When no user is known an empty field is still written, so the columns stay in place.
        if (userName != null) log.Append(userName);

        log.Append(Separator);
      }

      // Hook for subclasses to add columns between the fixed fields and the message.
      AppendSpecials(log);

      log.Append(message);

      if (LogException && ex != null)
      {
        // The exception starts on its own line after a trailing separator.
        log.AppendLine(Separator);
        AppendException(log, ex);
      }

      return log.ToString();
    }

    public virtual void Create()
    {
      _lastTicks = Environment.TickCount;
    }

    #endregion

    #region other methods

    protected virtual void AppendSpecials(StringBuilder log)
    {
    }

    protected virtual void AppendException(StringBuilder log, Exception exception)
    {
      if (exception == null) return;

      // Exception.ToString already includes the inner exception chain and stack traces; the loop
      // below adds only loader exceptions, which ToString omits.
      log.Append(exception);

      var businessLogicExc = exception as BusinessLogicException;
      if (businessLogicExc != null && businessLogicExc.HasProperties)
      {
        log.AppendLine();
        AppendAdditionalProperties(log, businessLogicExc.Properties);
      }

      if (exception.Data.Count > 0)
      {
        log.AppendLine();
        AppendAdditionalProperties(log, exception.Data);
      }

      // Walks the whole inner chain because a ReflectionTypeLoadException is often wrapped by
      // another exception.
      while (exception != null)
      {
        var refTypeExc = exception as ReflectionTypeLoadException;
        if (refTypeExc != null)
        {
          foreach (Exception le in refTypeExc.LoaderExceptions)
          {
            log.AppendLine();
            log.Append(le);
          }
        }

        exception = exception.InnerException;
      }
    }


    private static void AppendAdditionalProperties(StringBuilder log, System.Collections.IEnumerable additionalProperties)
    {
      if (additionalProperties == null) return;

      // Each item is cast to DictionaryEntry, so this overload expects an IDictionary such as
      // Exception.Data; other sequences throw InvalidCastException.
      foreach (System.Collections.DictionaryEntry prop in additionalProperties)
      {
        log.AppendLine();
        log.Append(prop.Key);
        log.Append(": ");
        log.Append(prop.Value);
      }
    }

    private static void AppendAdditionalProperties(StringBuilder log, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>> additionalProperties)
    {
      if (additionalProperties == null) return;

      foreach (var prop in additionalProperties)
      {
        log.AppendLine();
        log.Append(prop.Key);
        log.Append(": ");
        log.Append(prop.Value);
      }
    }

    /// <summary>
    /// Returns null when there is no current session, no principal provider or no principal.
    /// </summary>
    private static string GetUserName()
    {
      IServiceContainer serviceContainer;
      if (!Session.TryGetCurrent(out serviceContainer)) return null;

      IPrincipalProvider principalProvider = serviceContainer.TryGet<IPrincipalProvider>();
      if (principalProvider == null) return null;

      IPrincipal principal = principalProvider.Principal;

      // The principal's Identity is assumed to be non-null.
      return principal == null ? null : principal.Identity.Name;
    }

    #endregion

    #region IDisposable

    /// <summary>
    /// Only the performance counter holds a native resource; the formatter stays usable afterwards
    /// with CPU logging off.
    /// </summary>
    public void Dispose()
    {
      if (_cpuCounter != null)
      {
        _cpuCounter.Dispose();
        _cpuCounter = null;
      }
    }

    #endregion
  }
}
