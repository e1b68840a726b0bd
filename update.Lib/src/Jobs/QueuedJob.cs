/*
 * Wraps one enqueued job. It holds the id, key and session copied from the description, a status
 * with start and end times, and the progress the job reports through its Progress event.
 * JobManager moves it from Waiting to Executing, calls Execute, then sets Completed or Failed and
 * calls Complete. Complete detaches the progress handler, sets a lazily created ManualResetEvent
 * that Wait blocks on, and disposes the job if it can be disposed.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Threading;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;

namespace update.Lib.Jobs
{
  public class QueuedJob : IQueuedJob
  {
    #region members

    private int _percentComplete;
    private IJob _job;
    private JobStatus _status;
    private ManualResetEvent _finishedEvent;
    private DateTime _due;
    /// <summary>
    /// DateTime.MinValue means the job has not ended yet, and Duration relies on that.
    /// </summary>
    private DateTime _endDateTime = DateTime.MinValue;
    private DateTime _startDateTime = DateTime.MinValue;

    #endregion

    #region properties

    public JobDescription JobDescription { get; internal set; }

    public Exception Error { get; internal set; }

    public int Id { get; private set; }

    public string ExternalKey { get; private set; }

    public string Name { get; private set; }

    public IJob Job
    {
      get { return _job; }
      set
      {
        // A non-null job supplies Name and gets the progress handler. Setting null, as Complete
        // does, keeps the last Name.
        _job = value;
        if (_job != null)
        {
          Name = _job.Name;
          _job.Progress += OnJobOnProgress;
        }
      }
    }

    public JobStatus Status
    {
      get { return _status; }
    }

    public DateTime DateStarted
    {
      get { return _startDateTime; }
    }

    public DateTime DateEnded
    {
      get { return _endDateTime; }
    }

    public TimeSpan Duration
    {
      get
      {
        // Zero before the job starts, time so far while it runs, and the final span once it ends:
        // started at T and ended 30 s later gives 30 s.
        if (DateStarted == DateTime.MinValue)
          return TimeSpan.Zero;
        if (DateEnded == DateTime.MinValue)
          return DateTime.Now.Subtract(DateStarted);
        return DateEnded.Subtract(DateStarted);
      }
    }

    public DateTime Due
    {
      get
      {
        return _due;
      }
      set
      {
        // Once the job is Waiting or later, its position in the manager's due-date queue depends
        // on this value, so it may not change.
        if (Status >= JobStatus.Waiting)
          throw new InvalidOperationException("The due date of a job must not be changed once it has been scheduled for execution!");
        _due = value;
      }
    }
    
    public string SessionId { get; set; }

    public int PercentComplete
    {
      get
      {
        // Waiting reports 0 and finished jobs report 100 whatever the job last sent. Any other
        // status, Cancelled included, reports the last value sent.
        switch (Status)
        {
          case JobStatus.Completed:
          case JobStatus.Failed:
            return 100;
          case JobStatus.Waiting:
            return 0;
          default:
            return _percentComplete;
        }
      }
    }

    public IList<Task> Tasks { get; private set; }

    public object Result { get; set; }

    #endregion

    #region construction

    internal QueuedJob(int executionId, [NotNull] JobDescription jobDescription, IJob job)
    {
      if (jobDescription == null)
        throw new ArgumentNullException("jobDescription");
      Id = executionId;
      ExternalKey = jobDescription.ExternalKey;
      Job = job;
      SessionId = jobDescription.SessionId;
      Due = jobDescription.Due;
      JobDescription = jobDescription;
      // The job's own Name wins, and the description's JobName is used only when that is empty or
      // whitespace.
      if (string.IsNullOrWhiteSpace(Name))
        Name = jobDescription.JobName;
    }

    #endregion

    public void Wait()
    {
      // A finished job returns without creating the event. Otherwise the caller blocks until
      // Complete sets the event.
      if (Status == JobStatus.Completed || Status == JobStatus.Failed)
        return;
      var status = Status;
      if (status == JobStatus.Completed || status == JobStatus.Failed)
        return;
      FinishedEvent.WaitOne();
    }

    public bool Wait(TimeSpan timeout)
    {
      if (Status == JobStatus.Completed || Status == JobStatus.Failed)
        return true;
      var status = Status;
      if (status == JobStatus.Completed || status == JobStatus.Failed)
        return true;
      // Returns true if the job finished within the timeout, false if the timeout ran out first.
      return FinishedEvent.WaitOne(timeout);
    }

    internal void Execute()
    {
      // Job must already be set, which CreateAndExecuteJob does before calling this.
      Result = Job.Execute();
    }

    [NotNull]
    private ManualResetEvent FinishedEvent
    {
      get
      {
        // Creates the event lazily with double-checked locking on this instance, so waiters and
        // Complete always share one event. Because it stays set, a Wait that starts after
        // completion returns at once.
        var result = _finishedEvent;
        if (result == null)
          lock (this)
            if ((result = _finishedEvent) == null)
            {
              result = new ManualResetEvent(false);
              _finishedEvent = result;
            }
        return result;
      }
    }

    internal void SetStatus(JobStatus status)
    {
      // Repeating a status is a no-op, so the start and end times are not stamped again.
      if (status == _status)
        return;
      switch (status)
      {
        case JobStatus.Executing:
          _startDateTime = DateTime.Now;
          break;
        case JobStatus.Completed:
        case JobStatus.Failed:
          _endDateTime = DateTime.Now;
          break;
      }
      _status = status;
    }

    internal void Complete()
    {
      // The handler is detached and Job cleared before the event is set, so waiters wake before
      // the job is disposed.
      var job = Job;
      Job = null;
      if (job != null)
      {
        job.Progress -= OnJobOnProgress;
      }
      FinishedEvent.Set();

      var disposableJob = job as IDisposable;
      if (disposableJob != null)
        disposableJob.Dispose();
    }

    private void OnJobOnProgress(object sender, ProgressEventArgs eventArgs)
    {
      // Called from the job's Progress event, and keeps the latest percentage and task list for
      // PercentComplete and Tasks.
      _percentComplete = eventArgs.PercentComplete;
      Tasks = eventArgs.Tasks;
    }
  }
}
