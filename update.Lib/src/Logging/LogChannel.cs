namespace update.Lib.Logging
{
  using System;
  using System.Globalization;
  using System.Xml;
  using Formatters;
  using Writers;

  /// <summary>
  /// <c>Logging</c> channel: Formatter (with filter) + Writer
  ///   <c>Formatter</c> decides which messages are logged
  ///   <c>Writer</c> decides where messages are logged
  /// </summary>
  public sealed class LogChannel : IIsLogged, IDisposable
  {
    /// <summary>
    /// The channel chooses its main or fallback writer from this collection by name.
    /// </summary>
    private readonly LogWriters _writers;

    /// <summary>
    /// Set when the channel switches to the fallback. It is null while the main writer is in use.
    /// </summary>
    private DateTime? _failedAt;

    /// <summary>
    /// Creates a new instance of a channel with the specified writer and formatter.
    /// </summary>
    /// <param name="writer">The writer that this channel will use to output log messages.</param>
    /// <param name="formatter">The formatter that this channel will use to format log messages before output.</param>
    public LogChannel(ILogWriter writer, Formatters.ILogFormatter formatter)
      : this(
        new LogWriters().Add(writer.Name ?? "default", (name) => writer), 
        formatter)
    {
      // The single-writer form registers the writer in its own collection under its Name, or under
      // "default" when Name is null.
      WriterName = writer.Name ?? "default";
    }

    private readonly object _syncRoot = new object();

    public LogChannel(LogWriters writers, Formatters.ILogFormatter formatter)
    {
      if (writers == null)
      {
        throw new ArgumentNullException("writers");
      }

      if (formatter == null)
      {
        throw new ArgumentNullException("formatter");
      }

      Formatter = formatter;
      // Main writer is retried 5 minutes after a failure unless fallbackTimeout says otherwise.
      FallbackTimeout = TimeSpan.FromMinutes(5);
      _writers = writers;
    }

    /// <summary>
    /// Gets or sets a filter for messages in this channel.
    /// </summary>
    public LogFilter Filter { get; set; }

    /// <summary>
    /// Gets or sets a formatter for messages in this channel.
    /// </summary>
    public ILogFormatter Formatter { get; private set; }

    public ILogWriter Writer { get; private set; }

    public string WriterName { get; set; }

    public string FallbackWriterName { get; set; }

    public TimeSpan FallbackTimeout { get; set; }

    /// <summary>
    /// Creates and opens a writer from the XML node.
    /// </summary>
    /// <param name="node">The node containing writer settings.</param>
    /// <example>
    /// <code>
    /// <Logging>
    ///   <Channel writerName="default" formatterName="default">
    ///      <Filter logLevel="Debug"/>
    ///   </Channel>
    /// </Logging>
    /// </code>
    /// </example>
    public void Open(XmlElement node)
    {
      if (node != null)
      {
        // Filter attributes may sit on a nested Filter element or directly on the Channel element.
        var filterNode = node.SelectSingleNode("Filter") as XmlElement ?? node;
        Filter = new LogFilter();
        Filter.Load(filterNode);

        XmlAttribute attribute = node.Attributes["writerName"];

        if (attribute != null && attribute.Value != null)
        {
          WriterName = attribute.Value;
        }

        attribute = node.Attributes["fallbackWriterName"];

        if (attribute != null)
        {
          FallbackWriterName = attribute.Value;
        }

        attribute = node.Attributes["fallbackTimeout"];

        TimeSpan fallbackTimeout;

        // An unparsable value keeps the current timeout. For example, "00:10:00" gives 10 minutes.
        if (attribute != null && TimeSpan.TryParse(attribute.Value, out fallbackTimeout))
        {
          FallbackTimeout = fallbackTimeout;
        }
      }

      if (WriterName == null)
      {
        throw new ArgumentException("Missing or empty attribute 'writerName'.", "node");
      }

      if (!_writers.Contains(WriterName))
      {
        throw new ArgumentException(string.Format("Unknown writer '{0}'.", WriterName), "node");
      }

      if (FallbackWriterName != null && !_writers.Contains(FallbackWriterName))
      {
        throw new ArgumentException(string.Format("Unknown writer '{0}'.", FallbackWriterName), "node");
      }

      // Main and fallback writers must be different writers. WriterName is already known to be
      // non-null here.
      if (WriterName == FallbackWriterName)
      {
        throw new ArgumentException(string.Format("The fallback writer '{0}' must be different from the main writer.", FallbackWriterName), "node");
      }

      // Open log writer
      lock (_syncRoot)
      {
        // If the main writer cannot be obtained, the channel starts on the fallback and the main
        // retry clock starts.
        if (SwitchToMainWriter() == null)
        {
          SwitchToFallbackWriter();
        }
      }
    }

    /// <summary>
    /// Writes the log message with the specified importance.
    /// </summary>
    /// <param name="facility">The facility issuing the message.</param>
    /// <param name="logLevel">The message level.</param>
    /// <param name="message">The message.</param>
    public void Write(LogFacility facility, LogLevel logLevel, string message, Exception ex)
    {
      if (!IsLogged(facility, logLevel))
      {
        return;
      }

      var formattedMessage = Formatter.Format(facility, logLevel, message, ex);

      if (!IsLogged(formattedMessage))
      {
        return;
      }

      // Checked once without the lock to keep ordinary writes lock-free, then again inside it so
      // only one thread switches back.
      if (ShouldSwitchBackToMainWriter())
      {
        lock (_syncRoot)
        {
          if (ShouldSwitchBackToMainWriter())
          {
            if (SwitchToMainWriter() == null)
            {
              SwitchToFallbackWriter();
            }
          }
        }
      }

      // Report to event handlers
      facility.OnWriting(logLevel, message);

      // Write log
      WriteWithFallback(formattedMessage);
    }

    /// <summary>
    /// Determines if the verbosity level is matched by the current level of verbosity.
    /// </summary>
    /// <param name="facility">The facility issuing the message.</param>
    /// <param name="logLevel">The level of the message.</param>
    /// <returns>True - if the message needs to be logged. False - otherwise.</returns>
    public bool IsLogged(LogFacility facility, LogLevel logLevel)
    {
      return Filter == null || Filter.IsLogged(facility, logLevel);
    }

    public bool IsLogged(object message)
    {
      return Filter == null || Filter.IsLogged(message);
    }

    private bool ShouldSwitchBackToMainWriter()
    {
      if (_failedAt.HasValue)
      {
        // DateTime.Now is local time. Example: failed at 10:00 with a 5-minute timeout, so the
        // main writer is retried on the first write after 10:05.
        var timePassed = (DateTime.Now.Subtract(_failedAt.Value));
        return timePassed > FallbackTimeout;
      }

      return false;
    }

    private ILogWriter SwitchToMainWriter()
    {
      _failedAt = null;
      Writer = _writers[WriterName];
      return Writer;
    }

    private ILogWriter SwitchToFallbackWriter()
    {
      _failedAt = DateTime.Now;

      if (FallbackWriterName != null)
      {
        Writer = _writers[FallbackWriterName];
      }

      return Writer;
    }

    private void WriteWithFallback(object logMessage)
    {
      var writer = Writer;

      if (writer == null)
      {
        return;
      }
      
      try
      {
        writer.Write(logMessage);
      }
      catch
      {
        lock (_syncRoot)
        {
          // True when the writer that just threw is already the fallback.
          var failedAlready = FallbackWriterName != null && writer.Name == FallbackWriterName;
          bool firstAttempt = true;
          ILogWriter fallbackWriter;

          // Another thread has already switched to the fallback. Reuse its writer and do not
          // repeat the switch notice.
          if (!failedAlready && _failedAt.HasValue)
          {
            fallbackWriter = Writer;
            firstAttempt = false;
          }
          else
          {
            // Clear Writer only if no other thread has replaced it in the meantime.
            _writers.Close(writer.Name);
            if (Writer == writer)
            {
              Writer = null;
            }

            // The fallback failed as well. The message is dropped, and _failedAt stays set so the
            // main writer is retried after the timeout.
            if (failedAlready)
            {
              return;
            }

            // With no fallback configured this returns the current Writer, which is usually null
            // by now, so the message is dropped.
            fallbackWriter = SwitchToFallbackWriter();
          }

          if (fallbackWriter == null)
          {
            return;
          }

          try
          {
            if (firstAttempt)
            {
              // The switch notice is written once, before the first message that goes to the
              // fallback.
              fallbackWriter.Write(string.Format(CultureInfo.InvariantCulture, "Because of a failure in '{0}' switched to the fallback '{1}'.", WriterName, FallbackWriterName));
            }

            fallbackWriter.Write(logMessage);
          }
          catch
          {
            // Both writers have failed. Writes are dropped until the timeout elapses and the main
            // writer is retried.
            _writers.Close(fallbackWriter.Name);
            Writer = null;
          }
        }
      }
    }

    #region IDisposable Members

    public void Dispose()
    {
      if (_writers != null)
      {
        _writers.Dispose();
      }

      var disposableFormatter = Formatter as IDisposable;

      if (disposableFormatter != null)
      {
        disposableFormatter.Dispose();
      }
    }

    #endregion
  }
}
