/*
 * Forwards each message unchanged to a caller-supplied action, which the constructor requires, and
 * has nothing to release on Close.
 */
namespace update.Lib.Logging.Writers
{
  using System;
  using Contracts.Annotations;

  public class DelegateLogWriter : LogWriterBase
  {
    private readonly Action<object> _delegate;

    public DelegateLogWriter([NotNullAttribute] Action<object> @delegate)
    {
      if (@delegate == null)
      {
        throw new ArgumentNullException("delegate");
      }

      _delegate = @delegate;
    }

    public override void Write(object message)
    {
      _delegate(message);
    }

    public override void Close()
    {
    }
  }
}
