namespace update.Lib.Logging
{
  using System;
  using System.Runtime.Serialization;
  using Contracts;
  using Contracts.Exceptions;

  /// <summary>
  /// <c>update.Lib.Logging</c> subsystem specific exception
  /// </summary>
  [Serializable]
  public class LogException : BusinessLogicException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LogException"/> class.
    /// </summary>
    public LogException()
      : base(ErrorUids.Log.Unspecified)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LogException"/> class.
    /// </summary>
    /// <param name="message"></param>
    public LogException(string message)
      : base(ErrorUids.Log.Unspecified, message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LogException"/> class.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="innerException"></param>
    public LogException(string message, Exception innerException)
      : base(ErrorUids.Log.Unspecified, message, innerException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LogException"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">serializationInfo</exception>
    protected LogException(SerializationInfo serializationInfo, StreamingContext streamingContext)
      : base(serializationInfo, streamingContext)
    {
    }
  }
}
