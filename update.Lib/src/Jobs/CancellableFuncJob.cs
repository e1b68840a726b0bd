using System;
using System.Threading;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;

namespace update.Lib.Jobs
{
  /// <summary>
  /// Represents a job, that executes the specified function.
  /// </summary>
  /// <typeparam name="T">The result type of the executed function.</typeparam>
  public sealed class CancellableFuncJob<T> : CancellableJobBase, IDisposable
  {
    /// <summary>
    /// Receives the token of _cts, so Cancel asks the running function to stop cooperatively.
    /// </summary>
    private readonly Func<CancellationToken, T> _function;

    private readonly CancellationTokenSource _cts;

    /// <summary>
    /// This property is not the source whose token is passed to the function; cancellation goes
    /// only through _cts.
    /// </summary>
    public CancellationTokenSource CancellationTokenSource { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CancellableFuncJob{T}"/> class.
    /// </summary>
    /// <param name="function">The function to execute.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="function"/> must not be <see langword="null"/>.</exception>
    public CancellableFuncJob([NotNull] Func<CancellationToken, T> function)
    {
      if (function == null) throw new ArgumentNullException("function");

      _function = function;

      _cts = new CancellationTokenSource();
    }

    #region IJob Members

    public override object Execute()
    {
      OnProgressChange(0);

      // If the function throws, the 100 percent progress event is never raised.
      T result = _function(_cts.Token);

      OnProgressChange(100);

      return result;
    }

    public override void Cancel()
    {
      // Only signals the token; whether execution stops depends on the function observing it.
      _cts.Cancel();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Cancel must not be called after Dispose, since a disposed CancellationTokenSource throws on
    /// Cancel.
    /// </summary>
    public void Dispose()
    {
      _cts.Dispose();
    }

    #endregion
  }
}
