namespace update.Lib.Logging
{
  using System;
  using System.IO;
  using System.Text;

  /// <version>2.0</version>
  /// <remarks>
  /// It publishes itself as a <c>TextWriter</c> so that all intercepted console output 
  /// is stored within logfile with the configured <see cref="LogWriter.LogLevel">log level</see>.
  /// 
  /// <code language="C">
  /// TextWriter console = Console.Out; // Store old console
  /// 
  /// TextWriter interceptor = new LogWriter(console, facility, LogLevel.Emergency);
  /// Console.SetOut(interceptor);
  /// </code></remarks>
  public class LogWriter : TextWriter
  {
    /// <summary>
    /// Every character written goes both to this writer and to an in-memory buffer. The buffer is
    /// sent to Log.Current as a single entry on Flush and Close. The other TextWriter overloads
    /// funnel into the overrides below.
    /// </summary>
    private readonly TextWriter _baseWriter;

    private readonly StringWriter _logWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="LogWriter"/> class.
    /// </summary>
    /// <param name="baseWriter">The writer to intercept.</param>
    /// <remarks>Does NOT take ownership of the specified <paramref name="baseWriter"/>.</remarks>
    public LogWriter(TextWriter baseWriter, LogFacility facility, LogLevel logLevel)
    {
      if (baseWriter == null)
      {
        throw new ArgumentNullException("baseWriter");
      }

      _baseWriter = baseWriter;
      _logWriter = new StringWriter();
      Facility = facility;
      LogLevel = logLevel;
    }

    public override Encoding Encoding
    {
      get
      {
        return _baseWriter.Encoding;
      }
    }

    public LogFacility Facility { get; private set; }

    public LogLevel LogLevel { get; private set; }

    #region TextWriter methods

    public override void Write(char[] buffer)
    {
      _logWriter.Write(buffer);
      _baseWriter.Write(buffer);
    }

    public override void Write(char[] buffer, int index, int count)
    {
      _logWriter.Write(buffer, index, count);
      _baseWriter.Write(buffer, index, count);
    }

    public override void Write(char value)
    {
      _logWriter.Write(value);
      _baseWriter.Write(value);
    }

    public override void Write(string value)
    {
      _logWriter.Write(value);
      _baseWriter.Write(value);
    }

    public override void WriteLine()
    {
      _logWriter.WriteLine();
      _baseWriter.WriteLine();
    }

    public override void Close()
    {
      _logWriter.Close();
      _baseWriter.Flush();

      if (_logWriter.GetStringBuilder().Length > 0)
      {
        // Unlike Flush, text is written only when the buffer is not empty.
        Log.Current.Write(Facility, LogLevel, _logWriter.ToString());
      }
    }

    public override void Flush()
    {
      _logWriter.Flush();
      _baseWriter.Flush();

      // Each Flush produces one log entry holding everything written since the previous flush. The
      // buffer is then emptied.
      Log.Current.Write(Facility, LogLevel, _logWriter.ToString());
      _logWriter.GetStringBuilder().Length = 0;
    }

    /// <summary>
    /// Returns the intercepted writer's text, not the buffered log text.
    /// </summary>
    public override String ToString()
    {
      return _baseWriter.ToString();
    }

    #endregion

    /// <summary>
    /// Releases the unmanaged resources used by the T:System.IO.TextWriter and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    /// <filterpriority>2</filterpriority>
    protected override void Dispose(bool disposing)
    {
      if (disposing && _logWriter != null)
      {
        _logWriter.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
