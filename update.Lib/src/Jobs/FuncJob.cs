using System;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Jobs
{
  /// <summary>
  /// Represents a job, that executes the specified function.
  /// </summary>
  /// <typeparam name="T">The result type of the executed function.</typeparam>
  public sealed class FuncJob<T> : JobBase
  {
    private readonly Func<T> _function;

    /// <summary>
    /// Initializes a new instance of the <see cref="FuncJob{T}"/> class.
    /// </summary>
    /// <param name="function">The function to execute.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="function"/> must not be <see langword="null"/>.</exception>
    public FuncJob([NotNull] Func<T> function)
    {
      // Rejects null early so that Execute never fails on a missing delegate.
      if (function == null) throw new ArgumentNullException("function");

      _function = function;
    }

    #region IJob Members

    public override object Execute()
    {
      OnProgressChange(0);

      // If the function throws, the 100 percent progress event is never raised.
      T result = _function();

      OnProgressChange(100);

      return result;
    }

    #endregion
  }
}
