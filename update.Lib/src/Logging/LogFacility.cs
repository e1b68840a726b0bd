namespace update.Lib.Logging
{
  using System;

  /// <summary>
  /// Represents a module that issues log messages (for example: "MyDal.EncodeValue")
  /// </summary>
  /// <remarks>It is NOT recommeded to use "wild" strings in Log.Write because they can't be filtered! 
  /// Use <see cref="LogFacility"/> instead.</remarks>
  /// <example>
  /// <code>
  /// private static readonly LogFacility _protocol = new LogFacility("MyOrganization.Loggers.NetworkingLogger");
  /// Log.Write(_protocol, LogLevel.Debug, "Connected...");
  /// </code>
  /// </example>
  public class LogFacility
  {
    private readonly string _name;

    /// <summary>
    /// The name is what facility filters match against, through ToString.
    /// </summary>
    public LogFacility(string name)
    {
      Enabled = true;

      if (string.IsNullOrEmpty(name))
      {
        throw new ArgumentException("The name of a log facility must not be null or empty.");
      }

      _name = name;
    }

    /// <summary>
    /// Specifies whether this facility is enabled for logging 
    /// (use preprocessor directives - #if DEBUG / #endif - to flip this property)
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// Specifies whether to ignore log level for this facility and allow all log messages to be written
    /// (use preprocessor directives - #if DEBUG / #endif - to flip this property)
    /// </summary>
    public bool IgnoreLogLevel { get; set; }

    public override string ToString()
    {
      return _name;
    }

    /// <summary>
    /// Called by each channel whose filters pass, so one Log.Write can raise Writing once per
    /// channel. Handlers get the unformatted message.
    /// </summary>
    internal void OnWriting(LogLevel logLevel, object message)
    {
      var handler = Writing;

      if (handler != null)
      {
        handler.Invoke(this, new LogFacilityWriteEventArgs { LogLevel = logLevel, Message = message });
      }
    }

    /// <summary>
    /// Occurs when log is written and Enabled==true
    /// </summary>
    public event EventHandler<LogFacilityWriteEventArgs> Writing;
  }
}
