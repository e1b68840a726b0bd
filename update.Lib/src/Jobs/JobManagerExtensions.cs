using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Lib.Jobs
{
  /// <summary>
  /// Wraps an already-built job in an in-process description, so it never runs in the helper
  /// process.
  /// </summary>
  public static class JobManagerExtensions
  {
    /// <summary>
    /// Adds a job for background processing. The job is usually performed asynchronously BEFORE the next target setup will be executed! Parameter <paramref name="externalKey"/> is often the unique name of the setup which the job is running for. This is used to find an equivalent, obsolete job in the queue, for instance, if the setup lingers in the job queue for a long time or to completely rebuild the queue of setup jobs.
    /// </summary>
    [NotNull]
    public static IQueuedJob Enqueue(this IJobManager jobManager, [NotNull] IJob job, string externalKey = null)
    {
      return jobManager.Enqueue(new InProcJobDescription { ExternalKey = externalKey, Job = job });
    }
  }
}
