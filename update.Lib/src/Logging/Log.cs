/*
 * Holds the process-wide logger and the per-instance pipeline that passes each message through a
 * top-level filter and then to every registered channel. An instance is built either from a
 * <Logging> XML element or from a single default trace channel. The XML is read in a fixed order:
 * filter, formatters, writers, then channels, because channels look up formatters and writers by
 * name. Current creates a default instance lazily, while Initialize replaces the instance under
 * the same lock. After Close has nulled the channel list, Write drops messages, and registering or
 * creating throws ObjectDisposedException; FacilityLog binds one facility to any ILog so callers
 * pass only level and message.
 */
namespace update.Lib.Logging
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Linq;
  using System.Xml;
  using Contracts.Annotations;
  using Extensions;
  using Writers;

  /// <summary>
  /// Main entry point for <c>Lib.Logging</c> subsystem.
  /// </summary>
  public sealed class Log : IDisposable, IIsLogged, ILog
  {
    /// <summary>
    /// Shared by every instance and created once in the static constructor; it is the fallback for
    /// the DEFAULT formatter key in Create and the formatter used by CreateDefault.
    /// </summary>
    static readonly Formatters.ILogFormatter _defaultFormatter;
    static readonly LogFacility _facility;
    /// <summary>
    /// Written only while holding the lock on typeof(Log), either lazily by Current or by
    /// Initialize, which replaces it.
    /// </summary>
    static Log _current;
    bool _isDisposed;

    /// <summary>
    /// Set to null by Close; every member that touches it treats null as the closed state.
    /// </summary>
    [NotNull]
    IList<LogChannel> _channels = new List<LogChannel>();

    LogWriters _writers = new LogWriters();

    /// <summary>
    /// Checked once per Write before any channel's own filter; Create loads it from the
    /// &lt;Logging&gt; element, while CreateDefault replaces it with a fresh LogFilter.
    /// </summary>
    LogFilter _filter = new LogFilter { LogLevel = LogLevel.Debug };

    [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
    static Log()
    {
      _facility = new LogFacility("Log");
      var defaultFormatter = new Formatters.DefaultLogFormatter();
      defaultFormatter.Create();
      _defaultFormatter = defaultFormatter;
    }

    /// <summary>
    /// Occurs after the default instance of log is initialized.
    /// NOTE! The Log may be re-initialized so this EVENT may occur multiple times!
    /// </summary>
    public static event EventHandler Initialized;

    [CanBeNullAttribute]
    public string FileName
    {
      // Returns the file name of the first channel, in registration order, whose current writer is
      // a FileLogWriter; returns null when the log is closed or no channel has such a writer.
      get
      {
        if (_channels == null)
        {
          return null;
        }

        foreach (var channel in _channels)
        {
          var logWriter = channel.Writer as FileLogWriter;

          if (logWriter != null)
          {
            return logWriter.FileName;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// The current logger.
    /// </summary>
    [NotNull]
    public static Log Current
    {
      get
      {
        // Read once into a local so that the unlocked check and the returned value use the same
        // reference; the second check inside the lock keeps two racing threads from each building
        // an instance.
        var current = _current;

        if (current == null)
        {
          lock (typeof(Log))
          {
            current = _current;

            if (current == null)
            {
              current = new Log();

              // Default logging
              current.CreateDefault();
              // Assigned only after CreateDefault has registered its channel.
              _current = current;
            }
          }
        }

        return current;
      }
    }

    public static bool HasCurrent
    {
      get
      {
        // Unlike Current, this never creates an instance.
        return _current != null;
      }
    }

    public IList<LogChannel> Channels
    {
      get
      {
        return _channels;
      }
    }

    public LogWriters Writers
    {
      get
      {
        return _writers;
      }
    }

    public LogFilter Filter
    {
      get
      {
        return _filter;
      }
    }

    private IEnumerable<LogFilter> Filters
    {
      // Yields the top-level filter first and then each channel filter that is set, so
      // OverrideLogLevel and RestoreLogLevel reach every level check the pipeline makes.
      get
      {
        if (_filter != null)
        {
          yield return (_filter);
        }

        var channels = _channels;

        if (channels != null)
        {
          foreach (var channel in channels)
          {
            if (channel.Filter != null)
            {
              yield return (channel.Filter);
            }
          }
        }
      }
    }

    /// <summary>
    /// Creates a new instance of a <see cref="Log"/>.
    /// </summary>
    public Log()
    {
    }

    public bool IsLogged(LogFacility facility, LogLevel logLevel)
    {
      // A null filter passes everything; only the top-level filter is consulted here, and channels
      // apply their own filters again in LogChannel.Write.
      return _filter == null || _filter.IsLogged(facility, logLevel);
    }

    public bool IsLogged(object message)
    {
      return _filter == null || _filter.IsLogged(message);
    }

    /// <summary>
    /// Writes a message to the log file.
    /// </summary>
    /// <param name="facility">The facility issuing a message.</param>
    /// <param name="logLevel">The log level for a message.</param>
    /// <param name="message">A message to write.</param>
    public void Write(LogFacility facility, LogLevel logLevel, string message)
    {
      Write(facility, logLevel, message, null);
    }

    public void Write(LogFacility facility, LogLevel logLevel, string message, Exception ex)
    {
      // A closed or disposed log drops messages silently instead of throwing.
      if (_channels == null || _isDisposed)
      {
        return;
      }

      if (!IsLogged(facility, logLevel))
      {
        return;
      }

      // Each channel gets the raw message and decides with its own filter and formatter whether
      // and how to write it; an exception thrown by one channel propagates and skips the remaining
      // channels.
      foreach (var channel in _channels)
      {
        channel.Write(facility, logLevel, message, ex);
      }
    }

    /// <summary>
    /// Overrides current log level with the specified one.
    /// </summary>
    /// <param name="logLevel">The new log level.</param>
    /// <seealso cref="RestoreLogLevel"/>
    public void OverrideLogLevel(LogLevel logLevel)
    {
      foreach (var filter in Filters)
      {
        // The override replaces each filter's own LogLevel in its level comparison until
        // RestoreLogLevel clears it; channels registered later never receive it.
        filter.LogLevelOverride = logLevel;
      }
    }

    /// <summary>
    /// Restores log level after preceding call to <see cref="OverrideLogLevel"/>.
    /// </summary>
    /// <seealso cref="OverrideLogLevel"/>
    public void RestoreLogLevel()
    {
      foreach (var filter in Filters)
      {
        // Null makes each filter fall back to its own LogLevel again.
        filter.LogLevelOverride = null;
      }
    }

    public void RegisterChannel(LogChannel channel)
    {
      if (channel == null)
      {
        throw new ArgumentNullException("channel");
      }

      if (_channels == null)
      {
        throw new ObjectDisposedException("Log");
      }

      // LogChannel does not override Equals, so this is a reference check; two separately built
      // channels with identical settings are both accepted.
      if (_channels.Contains(channel))
      {
        throw new LogException("Duplicate log channel! The specified instance of a log channel has already registered.");
      }

      _channels.Add(channel);
    }

    public void UnregisterChannel(LogChannel channel)
    {
      if (channel == null)
      {
        throw new ArgumentNullException("channel");
      }

      if (_channels == null)
      {
        throw new ObjectDisposedException("Log");
      }

      // Removing a channel that is not registered does nothing, unlike registering a duplicate,
      // which throws.
      if (!_channels.Contains(channel))
      {
        return;
      }

      _channels.Remove(channel);
    }

    public void Create(XmlElement node)
    {
      // Both collections are nulled by Close, so calling Create on a closed log throws.
      if (_channels == null || _writers == null)
      {
        throw new ObjectDisposedException("Log");
      }

      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      // 1. Filter
      // <Logging>
      //   <Filter logLevel="Debug"/>
      // </Logging>
      _filter.Load(node);

      // 2. Create formatters
      // <Logging>
      //   <Formatter type="Lib.IO.FormatterClass"/>
      // </Logging>
      var formatters = new Dictionary<string, Formatters.ILogFormatter>();

      // Formatters are keyed by the Name they report after Create, so a later element with the
      // same name replaces an earlier one; the type attribute is required, because the indexer
      // yields null when it is absent.
      foreach (XmlElement formatterNode in node.SelectNodes("Formatter"))
      {
        var typeName = formatterNode.Attributes["type"].Value;
        // A created object that does not implement ILogFormatter becomes null through the cast and
        // is reported just below.
        var formatter = ActivatorTools.CreateInstance(typeName) as Formatters.ILogFormatter;

        if (formatter == null)
        {
          throw new LogException(string.Format(CultureInfo.InvariantCulture, "The type '{0}' does not implement the required interface 'ILogFormatter'.", typeName));
        }

        formatter.Create(formatterNode);
        formatters[formatter.Name] = formatter;
      }

      // Added only when no configured formatter is named DEFAULT, so a configured one takes
      // precedence; channels without a formatterName look up this key.
      if (!formatters.ContainsKey("DEFAULT"))
      {
        formatters["DEFAULT"] = _defaultFormatter;
      }

      // 3. Create writers
      // <Logging>
      //   <Writer type="Lib.IO.LogWriterClass"/>
      // </Logging>
      foreach (XmlElement writerNode in node.SelectNodes("Writer"))
      {
        // Writers go into the log's own LogWriters collection, from which every channel later
        // resolves its writers by name.
        _writers.Add(writerNode);
      }

      // Checked before any channel is built, so a configuration without writers fails early.
      if (_writers.Count <= 0)
      {
        throw new ArgumentException("At least 1 <Writer /> element must be defined.", "node");
      }

      // 3. Create log channels
      // <Logging>
      //   <Channel formatterName="DefaultLogFormatter" writerName="FileLogWriter">
      //   <Channel formatterName="DefaultLogFormatter" writerName="TraceLogWriter">
      // </Logging>
      foreach (XmlElement channelNode in node.SelectNodes("Channel"))
      {
        var formatterNameNode = channelNode.Attributes["formatterName"];
        // TryGetValue leaves formatter null for an unknown name, which the next check turns into
        // an ArgumentException.
        var formatterName = formatterNameNode == null ? "DEFAULT" : formatterNameNode.Value;
        Formatters.ILogFormatter formatter;
        formatters.TryGetValue(formatterName, out formatter);

        if (formatter == null)
        {
          throw new ArgumentException("Unknown formatter '" + formatterName + "'.", "node");
        }

        // Every configured channel receives the same LogWriters collection and selects its main
        // and fallback writers from it in Open.
        var logChannel = new LogChannel(_writers, formatter);
        logChannel.Open(channelNode);
        // Each channel is registered only after its Open succeeds; if a later channel fails,
        // channels registered earlier stay in the list, and Initialize then disposes the whole
        // log.
        RegisterChannel(logChannel);
      }

      // 4. Check
      if (_channels.Count <= 0)
      {
        // Reached when the element defines writers but no <Channel> children.
        throw new ArgumentException("At least 1 <Channel /> must be defined.", "node");
      }
    }

    public void CreateDefault()
    {
      // The fresh filter discards any earlier level override and loaded regexes.
      _filter = new LogFilter();
      var writer = new TraceLogWriter();
      // Must run before the LogChannel constructor, which reads writer.Name (or "default" when it
      // is null) to register and select the writer.
      writer.Open("NULL");
      var channel = new LogChannel(writer, _defaultFormatter);
      // A null node skips XML parsing and leaves the channel filter null, so the channel writes
      // everything the top-level filter lets through.
      channel.Open(null);
      RegisterChannel(channel);
    }

    /// <summary>
    /// Closes the log file and releases all resources.
    /// </summary>
    public void Close()
    {
      // A second Close returns here, because the first one set _channels to null.
      if (_channels == null)
      {
        return;
      }

      _channels.Clear();
      _channels = null;
      // Releases the writers that Create added to this log's collection.
      _writers.Dispose();
      _writers = null;
      var disposableFormatter = _defaultFormatter as IDisposable;

      if (disposableFormatter != null)
      {
        disposableFormatter.Dispose();
      }
    }

    /// <summary>
    /// Suspends all the registered <see cref="ISuspendableLogWriter"/>s associated with the current instance of log.
    /// </summary>
    public void Suspend()
    {
      // GetSuspendableLogWriters removes duplicates by name, so a writer used by several channels
      // is suspended only once.
      foreach (var writer in GetSuspendableLogWriters())
      {
        writer.Suspend();
      }
    }

    /// <summary>
    /// Resumes all the registered <see cref="ISuspendableLogWriter"/>s associated with the current instance of log.
    /// </summary>
    public void Resume()
    {
      foreach (var writer in GetSuspendableLogWriters())
      {
        writer.Resume();
      }
    }

    public static Log Initialize()
    {
      // Builds the default trace log when ExtractLogSettings returns null.
      return Initialize(ExtractLogSettings());
    }

    public static XmlElement ExtractLogSettings()
    {
      // Returns null instead of throwing while there is no application, so that logging can start
      // with defaults; once the application exists, a missing provider or section is an error.
      if (!ComponentModel.Application.IsInitialized || ComponentModel.Application.Current == null)
      {
        return null;
      }

      var settingsProvider = ComponentModel.Application.Current.TryGet<Contracts.Services.IXmlSettingsProvider>();

      if (settingsProvider == null)
      {
        var message = string.Format(
          CultureInfo.InvariantCulture, 
          "Failed to initialize logging! No XML settings provider is available.\r\nCheck configuration file '{0}'", 
          AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        throw new LogException(message);
      }

      // Throws InvalidCastException if the section is not an XmlElement.
      var nodeSettings = (XmlElement)settingsProvider.GetLibSection("Logging");

      if (nodeSettings == null)
      {
        var message = string.Format(
          CultureInfo.InvariantCulture, 
          "Failed to initialize logging! Missing <Logging/> settings.\r\nCheck configuration file '{0}'", 
          AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        throw new LogException(message);
      }

      return nodeSettings;
    }

    public static Log Initialize(XmlElement nodeSettings)
    {
      lock (typeof(Log))
      {
        // The old log announces the re-initialization through its own channels and is then
        // disposed, so later messages go only to the new instance.
        if (_current != null)
        {
          _current.Info(_facility, "Attention! The log is being re-initialized.");
          _current.Dispose();
          _current = null;
        }

        var current = new Log();

        // If building fails, the partly built log is disposed and the exception is rethrown;
        // _current stays null, so the next access to Current creates a default log.
        try
        {
          if (nodeSettings != null)
          {
            current.Create(nodeSettings);
          }
          else
          {
            current.CreateDefault();
          }
        }
        catch
        {
          current.Dispose();
          throw;
        }

        _current = current;
        // Raised while still holding the lock, so handlers run before any other thread can
        // re-initialize.
        if (Initialized != null)
        {
          Initialized(current, EventArgs.Empty);
        }

        return current;
      }
    }
    
    /// <summary>
    /// Creates a new instance of <see cref="IFacilityLog"/> from the specified <paramref name="facility"/>.
    /// </summary>
    /// <param name="facility">The facility to use for output.</param>
    /// <param name="log">The log to use for output.</param>
    /// <returns>A new instance of <see cref="IFacilityLog"/> from the specified <paramref name="facility"/>.</returns>
    public static IFacilityLogWithIsLogged CreateFacilityLog(LogFacility facility, ILog log = null)
    {
      // A null log is bound to Current at the time of this call; after Initialize replaces and
      // disposes that instance, writes through the returned object are dropped.
      return new FacilityLog(facility, log ?? Current);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only an explicit Dispose closes the log and clears _current; the finalizer path only marks
    /// the instance disposed.
    /// </summary>
    void Dispose(bool isDisposing)
    {
      if (!_isDisposed)
      {
        if (isDisposing)
        {
          Close();

          // ReSharper disable once RedundantCheckBeforeAssignment
          if (_current == this)
          {
            _current = null;
          }
        }
      }

      _isDisposed = true;
    }

    ~Log()
    {
      Dispose(false);
    }

    /// <summary>
    /// Passes a fixed facility on every call; IsLogged returns true for every level and message
    /// when the wrapped log does not implement IIsLogged.
    /// </summary>
    private sealed class FacilityLog : IFacilityLogWithIsLogged
    {
      private readonly LogFacility _facility;

      private readonly IIsLogged _isLogged;

      private readonly ILog _log;

      public FacilityLog([NotNull] LogFacility facility, [NotNull] ILog log)
      {
        if (facility == null)
        {
          throw new ArgumentNullException("facility");
        }

        if (log == null)
        {
          throw new ArgumentNullException("log");
        }

        _facility = facility;
        _log = log;
        _isLogged = log as IIsLogged;
      }

      public void Write(LogLevel logLevel, string message)
      {
        _log.Write(_facility, logLevel, message);
      }

      public void Write(LogLevel logLevel, string message, Exception ex)
      {
        _log.Write(_facility, logLevel, message, ex);
      }

      public bool IsLogged(LogLevel logLevel)
      {
        return _isLogged == null || _isLogged.IsLogged(_facility, logLevel);
      }

      public bool IsLogged(Object message)
      {
        return _isLogged == null || _isLogged.IsLogged(message);
      }
    }

    #region Diagnostics

    /// <summary>
    /// Reads each channel's current Writer when enumerated, so a writer a channel has switched away
    /// from is skipped; the set of names yields each suspendable writer once.
    /// </summary>
    private IEnumerable<ISuspendableLogWriter> GetSuspendableLogWriters()
    {
      if (_channels == null)
      {
        yield break;
      }

      var alreadyVisited = new HashSet<string>();
      var writers = _channels.Select(c => c.Writer);

      foreach (var writer in writers)
      {
        var suspendableLogWriter = writer as ISuspendableLogWriter;

        if (suspendableLogWriter != null
          && !alreadyVisited.Contains(suspendableLogWriter.Name))
        {
          alreadyVisited.Add(suspendableLogWriter.Name);
          yield return (suspendableLogWriter);
        }
      }
    }

    #endregion
  }
}
