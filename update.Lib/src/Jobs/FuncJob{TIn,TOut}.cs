using System;
using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Jobs
{
  /// <summary>
  /// Represents a job, that executes the specified function.
  /// </summary>
  /// <typeparam name="TIn">The argument type of the executed function.</typeparam>
  /// <typeparam name="TOut">The result type of the executed function.</typeparam>
  [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
    Justification = "Reviewed. Suppression is OK here.")]
  public sealed class FuncJob<TIn, TOut> : JobBase
  {
    private readonly Func<TIn, TOut> _function;

    /// <summary>
    /// Initializes a new instance of the <see cref="FuncJob{TIn, TOut}"/> class.
    /// </summary>
    /// <param name="function">The function to execute.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="function"/> must not be <see langword="null"/>.</exception>
    public FuncJob([NotNull] Func<TIn, TOut> function)
    {
      if (function == null) throw new ArgumentNullException("function");

      _function = function;
    }

    /// <summary>
    /// Read when Execute runs, not when the job is created, so it may be set up to that moment.
    /// </summary>
    public TIn Argument { get; set; }

    #region IJob Members

    public override object Execute()
    {
      OnProgressChange(0);

      // Argument keeps its default value if never set.
      TOut result = _function(Argument);

      OnProgressChange(100);

      return result;
    }

    #endregion
  }
}
