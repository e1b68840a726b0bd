/*
 * Base for jobs: subclasses implement Execute and report percent progress through the protected
 * helpers, which raise Progress only when a handler is attached.
 */
using System;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;

namespace update.Lib.Jobs
{
  public abstract class JobBase : IJob
  {
    public abstract object Execute();

    protected JobBase()
    {
      // Defaults to the runtime type name, e.g. FuncJob`1 for FuncJob<int>.
      Name = GetType().Name;
    }

    public string Name { get; set; }

    public event EventHandler<ProgressEventArgs> Progress;

    protected void OnProgressChange(int percentComplete)
    {
      OnProgressChange(new ProgressEventArgs { PercentComplete = percentComplete });
    }

    protected void OnProgressChange(ProgressEventArgs eventArgs)
    {
      if (Progress != null) Progress(this, eventArgs);
    }

    public override string ToString()
    {
      return Name ?? base.ToString();
    }
  }
}
