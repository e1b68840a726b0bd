/*
 * Job base that requires every subclass to implement Cancel.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;

namespace update.Lib.Jobs
{
  public abstract class CancellableJobBase : JobBase, ICancellableJob
  {
    #region IJob Members

    public abstract void Cancel();

    #endregion
  }
}
