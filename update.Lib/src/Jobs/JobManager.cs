/*
 * Keeps jobs in a priority queue ordered by due date and then id, runs them on one background
 * thread, and tracks them by id, in a running list and in a completed list that expires. Start
 * creates the wake-up events, the schedulers and the thread. Each pass of the thread lets the
 * schedule add jobs, runs the earliest job that is due, then drops completed jobs older than the
 * expiry period. Status moves between Started (idle) and Executing, and each change signals an
 * event that Wait blocks on. Nested locks are always taken in the same outer-to-inner order: ids
 * or completed before queue, and ids before completed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading;
using System.Xml;
using update.Lib.Collections;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Xml;

namespace update.Lib.Jobs
{
  /// <summary>
  /// Provides job management capabilities.
  /// </summary>
  [Export(typeof(IJobManager), Scope = "update/Application")]
  public class JobManager : IJobManager
  {
    /// <summary>
    /// Started means idle: nothing is running and the queue is empty. Stopped ends the thread loop.
    /// </summary>
    private enum JobManagerStatus
    {
      None=0,
      Started = 1,
      Executing = 2,
      Stopped = 3
    };

    #region members

    private readonly IServiceLocator _services;

    private bool _disposed;

    // JobManagerThread
    private Thread _jobRunnerThread;

    /// <summary>
    /// Set by Enqueue and Stop to wake the thread before its heartbeat timeout runs out.
    /// </summary>
    private AutoResetEvent _queueChanged;

    /// <summary>
    /// Set on every status change, so Wait can recheck whether the manager has become idle.
    /// </summary>
    private AutoResetEvent _statusChanged;

    private readonly List<QueuedJob> _completedJobs = new List<QueuedJob>();
    /// <summary>
    /// Guarded by _queueLock, not by a lock of its own.
    /// </summary>
    private List<QueuedJob> _runningJobs;

    private readonly Dictionary<int, QueuedJob> _jobsById = new Dictionary<int, QueuedJob>();

    private readonly IList<IJobScheduler> _schedulers = new List<IJobScheduler>();
    /// <summary>
    /// Maps a session id to the job instance created for it, so later jobs with that session id
    /// reuse the same IJob and skip session setup.
    /// </summary>
    private readonly Dictionary<string,IJob> _initializedSessions= new Dictionary<string, IJob>();

    private readonly object _jobManagerLock = new object();
    private readonly object _completedJobsLock = new object();
    private readonly object _queueLock = new object();
    private readonly object _jobsByIdLock = new object();

    private JobManagerStatus _status;
    /// <summary>
    /// Starts at 1, so Enqueue's increment-minus-one hands out 1, 2, 3 and so on.
    /// </summary>
    private int _nextJobId = 1;

    private PriorityQueue<QueuedJob> _queue = new PriorityQueue<QueuedJob>(new DueDateComparer());

    #endregion

    #region construction

    private class DueDateComparer : IComparer<QueuedJob>
    {
      public int Compare(QueuedJob x, QueuedJob y)
      {
        // Earlier Due comes first. Ties fall back to Id, which is unique, so two jobs both due at
        // DateTime.MinValue with ids 3 and 7 run 3 first, in enqueue order.
        var result = x.Due.CompareTo(y.Due);
        if (result != 0) return result;
        return x.Id.CompareTo(y.Id);
      }

    }


    public JobManager([NotNull] IServiceLocator services)
    {
      if (services == null) throw new ArgumentNullException("services");
      _services = services;
      _runningJobs = new List<QueuedJob>();
      LogFacility = LogFacilities.Jobs;

      // default values
      HeartbeatInterval = TimeSpan.FromSeconds(5);
      ExpireCompletedJobsAfter = TimeSpan.FromDays(2);

      // The schedule comes from the locator given here, and ScheduleJobs calls it on every pass.
      Schedule = services.Get<IJobSchedule>();
    }

    #endregion

    #region Hertbeat and Expire

    public LogFacility LogFacility { get; set; }

    #endregion

    #region implementation of IDisposable

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region implementation of IInitable

    /// <summary>
    /// Reads the "JobManager" section for settings and then starts the thread, so an initialized
    /// manager is already running.
    /// </summary>
    public void Init(IServiceLocator services)
    {
      // ReSharper disable once SuspiciousTypeConversion.Global
      var settings = services.Get<IXmlSettingsProvider>();
      var node = settings.GetLibSection("JobManager");
      Init(node);
      Start();
    }

    #endregion

    #region IJobManager implementation

    public int MaxNumberOfConcurentJobs { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance is started.
    /// </summary>
    public bool IsStarted
    {
      // Stop sets the thread back to null, so this turns false again after a stop.
      get { return _jobRunnerThread != null; }
    }

    public TimeSpan HeartbeatInterval { get; set; }

    public TimeSpan ExpireCompletedJobsAfter { get; set; }

    public IJobSchedule Schedule { get; private set; }
    /// <summary>
    /// Gets all jobs
    /// </summary>
    public IEnumerable<IQueuedJob> QueuedJobs
    {
      get
      {
        lock (_queueLock)
        {
          // The result is a snapshot copied under the lock, so callers can enumerate it while the
          // thread changes the queue.
          var result = new QueuedJob[_queue.Count];
          _queue.CopyTo(result, 0);
          return result;
        }
      }
    }

    protected List<QueuedJob> CompletedJobsList
    {
      get { return _completedJobs; }
    }

    /// <summary>
    /// Gets the completed jobs, for diagnostics and monitoring.
    /// </summary>
    public IEnumerable<IQueuedJob> CompletedJobs
    {
      get
      {
        lock (_completedJobsLock)
        {
          var result = new QueuedJob[_completedJobs.Count];
          _completedJobs.CopyTo(result, 0);
          return result;
        }
      }
    }

    public IEnumerable<IQueuedJob> RunningJobs
    {
        get {
            QueuedJob[] runningJobs;
            lock (_queueLock) {
                // The running list shares _queueLock, which SetRunningJob and CompleteRunningJob
                // also take.
                runningJobs = _runningJobs.ToArray();
            }
          return runningJobs;
        }
    }

    /// <summary>
    /// Gets the <see cref="IQueuedJob"/> with the specified job id.
    /// </summary>
    /// <value>
    /// IJob
    /// </value>
    public IQueuedJob this[int id]
    {
      get
      {
        QueuedJob result;
        lock (_jobsByIdLock)
          _jobsById.TryGetValue(id, out result);
        return result;
      }
    }

    /// <summary>
    /// Starts this instance.
    /// </summary>
    public virtual void Start()
    {
      // Calling Start a second time does nothing while the thread exists.
      if (_jobRunnerThread != null)
        return;

      Assumes.IsNull(_queueChanged);
      Assumes.IsNull(_statusChanged);
      Assumes.IsNull(_jobRunnerThread);

      _queueChanged = new AutoResetEvent(false);
      // _statusChanged is already null at this point, per the check above and DisposeEvents in
      // Stop, so a new event simply replaces it.
      if (_statusChanged != null)
        _statusChanged.Dispose();
      _statusChanged = new AutoResetEvent(false);
      _jobRunnerThread = new Thread(JobManagerThread)
        {
          Name = "JobManager",
          IsBackground = true,
          Priority = ThreadPriority.BelowNormal
        };

      BuildSchedulers();
      // The status is set before the thread starts, because the loop exits at once if it still
      // reads Stopped from an earlier Stop.
      SetStatus(JobManagerStatus.Started);
      _jobRunnerThread.Start();
    }

    private void BuildSchedulers()
    {
      _schedulers.Clear();
      // The injected schedule always comes first. Each factory registration whose id starts with
      // "JobScheduler/" is then created, cast to IJobScheduler and composed with services.
      _schedulers.Add(Schedule);

      // ReSharper disable once SuspiciousTypeConversion.Global
      var factory = _services.Get<IServiceFactory>();

      foreach (var registration in factory.Registrations)
      {
        if (!registration.Id.ToString().StartsWith("JobScheduler/", StringComparison.CurrentCulture)) continue;

        var scheduler = (IJobScheduler)factory.CreateInstance(registration.Id);

        _schedulers.Add(scheduler);
        _services.Compose(scheduler);
      }
    }

    /// <summary>
    /// Stops this instance and stops processing jobs.
    /// </summary>
    public virtual void Stop()
    {
      var thread = _jobRunnerThread;
      if (thread == null) return;
      // The thread reads the status only between passes of due jobs, so Join can wait until every
      // job that was already due has run.
      SetStatus(JobManagerStatus.Stopped);
      _queueChanged.Set();
      thread.Join();

      // Events are disposed under the same lock that Enqueue takes before signalling, so Enqueue
      // never sets a disposed event. Clearing the thread lets Start run again.
      lock (_jobManagerLock)
      {
        DisposeEvents();
        _jobRunnerThread = null;
      }
    }

    private void DisposeEvents()
    {
      var e = _queueChanged;
      if (e != null)
      {
        _queueChanged = null;
        e.Dispose();
      }
      e = _statusChanged;
      if (e != null)
      {
        _statusChanged = null;
        e.Dispose();
      }
    }

    /// <summary>
    /// Finds a job by its external key.
    /// </summary>
    /// <param name="externalKey">The external key.</param>
    /// <returns></returns>
    public IQueuedJob FindJobByExternalKey(string externalKey)
    {
      // Scans every indexed job with an ordinal comparison, including completed jobs that have not
      // expired. A null key matches a job whose key is null, and the first match wins.
      lock (_jobsByIdLock)
        return _jobsById.Values.FirstOrDefault(job => string.CompareOrdinal(job.ExternalKey, externalKey) == 0);
    }

    /// <summary>
    /// Enqueues a job to the execution queue.
    /// </summary>
    /// <param name="jobDescription">The job that must be executed.</param>
    /// <returns>
    /// An Job that holds information about the enqueued job.
    /// </returns>
    public IQueuedJob Enqueue(JobDescription jobDescription)
    {
      return Enqueue(jobDescription, null);
    }

    /// <summary>
    /// Enqueues a job to the execution queue.
    /// </summary>
    /// <param name="jobDescription">The job description.</param>
    /// <param name="job">The job</param>
    /// <returns>An IQueuedJob.</returns>
    /// <exception cref="System.ArgumentNullException">jobDescription</exception>
    /// <exception cref="System.InvalidOperationException">Thrown if a job that has not completed yet has the same external key.</exception>
    public IQueuedJob Enqueue(JobDescription jobDescription, IJob job)
    {
      if (jobDescription == null)
        throw new ArgumentNullException("jobDescription");
      // Interlocked keeps ids unique across callers without a lock: the first call raises 1 to 2
      // and returns 2, so the id is 1.
      var jobId = Interlocked.Increment(ref _nextJobId) - 1;
      var queuedJob = new QueuedJob(jobId, jobDescription, job);
      lock (_jobsByIdLock)
      {
        lock (_queueLock)
        {
          if (!string.IsNullOrEmpty(jobDescription.ExternalKey))
          {
            // Runs while _jobsByIdLock is already held; the lock is re-entrant, so this nested
            // lock does not block.
            var otherJob = FindJobByExternalKey(queuedJob.ExternalKey);
            if (otherJob != null)
            {
              var otherJobStatus = otherJob.Status;
              // A finished job with the same key is dropped from the id index to free the key, but
              // it stays in the completed list. A waiting or running one makes the enqueue fail.
              if (otherJobStatus >= JobStatus.Completed)
              {
                _jobsById.Remove(otherJob.Id);
              }
              else
              {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                  "Failed to enqueue job with external key '{0}'! A job with status '{1}' and the same external key exists.",
                  jobDescription.ExternalKey, otherJobStatus));
              }
            }
          }
          _queue.Enqueue(queuedJob);
          _jobsById.Add(queuedJob.Id, queuedJob);

          // From here the job's Due setter throws, so its place in the priority queue cannot go
          // stale.
          queuedJob.SetStatus(JobStatus.Waiting);
        }
      }

      // The event is null before Start and after Stop. Checking again under _jobManagerLock avoids
      // racing with Stop, which disposes the event under that lock.
      if (_queueChanged != null)
      {
        lock (_jobManagerLock)
          if (_queueChanged != null)
            _queueChanged.Set();
      }
      return queuedJob;
    }

    /// <summary>
    /// Dequeues a job from the execution queue.
    /// </summary>
    /// <param name="id">The job id.</param>
    /// <returns>
    /// An IJob, or <c>null</c> if it was not found.
    /// </returns>
    public IQueuedJob Dequeue(int id)
    {
      // Rebuilds the queue without the matching job and swaps it in only when one was found. The
      // job stays in the id index, marked cancelled, so it no longer holds back the next run of its schedule.
      QueuedJob queuedJob = null;
      lock (_queueLock)
      {
        // A fresh queue with the same comparer keeps the order of the remaining jobs.
        var queue = new PriorityQueue<QueuedJob>(new DueDateComparer());
        foreach (var j in _queue)
        {
          if (j.Id != id)
          {
            queue.Enqueue(j);
            continue;
          }
          queuedJob = j;
          queuedJob.SetStatus(JobStatus.Cancelled);
        }
        if (queuedJob != null)
          _queue = queue;
      }
      return queuedJob;
    }

    /// <summary>
    /// Cancels a job from the queue.
    /// </summary>
    public IQueuedJob Cancel(int id)
    {
      lock (_jobsByIdLock)
      {
        lock (_queueLock)
        {
          QueuedJob job;
          // Unknown ids and expired jobs give null.
          if (!_jobsById.TryGetValue(id, out job)) return null;
          if (job.Status == JobStatus.Waiting)
          {
            // dequeue it, which marks it cancelled
            return Dequeue(id);
          }
          // A job that is neither waiting nor running, such as a completed one, is returned
          // unchanged.
          if (_runningJobs.Contains(job))
          {
            var cancellable = job.Job as ICancellableJob;
            if (cancellable == null)
              throw new NotSupportedException("Failed to cancel the job! The job does not support being cancelled. To support cancellation it has to implement interface 'ICancellableJob'.");
            cancellable.Cancel();
          }
          return job;
        }
      }
    }

    // waits until the job manager is idle
    public void Wait()
    {
      // Returns at once if the manager was never started. Otherwise it loops until the status is
      // Started (idle), checking under the lock after each status-change signal.
      var e = _statusChanged;
      if (e == null)
        return;

      while (true)
      {
        lock (_jobManagerLock)
        {
          if (_status == JobManagerStatus.Started)
            return;
        }

        e.WaitOne();
      }
    }

    public bool Wait(TimeSpan timeout)
    {
      var e = _statusChanged;
      if (e == null)
        return true;
      // Returns true once the manager is idle. It returns false only when a check finds more than
      // the timeout has passed since the call, and each wait between checks may last the whole
      // timeout.
      var startTime = DateTime.Now;
      while (true)
      {
        lock (_jobManagerLock)
        {
          if (_status == JobManagerStatus.Started)
            return true;
          if (DateTime.Now.Subtract(startTime) > timeout)
            return false;
        }

        e.WaitOne(timeout);
      }
    }

    /// <summary>
    /// Executes the next job in the queue.
    /// </summary>
    /// <returns><c>true</c>if more jobs can be execute,<c>false</c> otherwize</returns>
    public bool ExecuteNow()
    {
      // Public, and also the body of each pass of the background thread. It returns true only if a
      // job ran, so callers loop until nothing is due.
      ScheduleJobs();
      var more = ExecuteNextJob();
      ExpireCompletedJobs();
      return more;
    }

    #endregion

    #region initialization

    /// <summary>
    /// Initializes from the specified XML node.
    /// </summary>
    /// <param name="node">The XML node.</param>
    public virtual void Init(XmlNode node)
    {
      // Only LogFacility is read. A missing or empty element keeps the Jobs facility set in the
      // constructor.
      var logFacility = node.GetElementText("LogFacility");
      if (!string.IsNullOrEmpty(logFacility))
        LogFacility = new LogFacility(logFacility);
    }

    #endregion

    #region execution

    protected virtual void Dispose(bool disposing)
    {
      // Only the first disposing call stops the manager; later calls and the finalizer path do
      // nothing.
      if (!disposing || _disposed) return;
      _disposed = true;
      Stop();
    }

    private void JobManagerThread()
    {
      while (_status != JobManagerStatus.Stopped)
      {
        // Wakes on an enqueue or on Stop, or after HeartbeatInterval (5 s by default) so jobs that
        // are now due, or added by the schedule, get picked up.
        _queueChanged.WaitOne(HeartbeatInterval);

        if (_status == JobManagerStatus.Stopped)
          break;
        var executeNext = true;
        while (executeNext)
        {
          // The throttle only applies when the limit is above 1. With the limit at 0 or 1 the
          // thread never sleeps here.
          if (RunningJobs.Count() >= MaxNumberOfConcurentJobs && MaxNumberOfConcurentJobs > 1)
          {
            Thread.Sleep(HeartbeatInterval);
            continue;
          }
          // Runs jobs one after another on this thread until a pass finds the queue empty or its
          // head not yet due.
          executeNext = ExecuteNow();
        }
      }
      Log.Current.Info(LogFacility, "Job manager thread stopped.");
    }

    private void ScheduleJobs()
    {
      Schedule.Schedule(this);
    }

    private bool ExecuteNextJob()
    {
      QueuedJob queuedJob;

      lock (_completedJobsLock)
      {
        lock (_queueLock)
        {
          if (_queue.Count <= 0)
            return false;

          var firstJob = _queue.First();

          // check job's due date
          var now = DateTime.Now;
          // A Due of DateTime.MinValue means run as soon as possible. A head job due in the future
          // ends the pass until the next heartbeat or enqueue.
          if (firstJob.Due != DateTime.MinValue && firstJob.Due > now)
            return false;

          queuedJob = _queue.Dequeue();
          // The job is moved to the running list inside the same locks as the dequeue, so it is
          // always in the queue or the running list, never between them.
          SetRunningJob(queuedJob);
        }
      }

      if (queuedJob == null)
        return false;

      PerformJob(queuedJob);
      return true;
    }

    /// <summary>
    /// Performs the job.
    /// </summary>
    /// <param name="queuedJob">The queued job.</param>
    protected virtual void PerformJob(QueuedJob queuedJob)
    {
      try
      {
        // Executing stamps the job's start time. Completed and Failed stamp its end time, which
        // ExpireCompletedJobs measures from.
        queuedJob.SetStatus(JobStatus.Executing);
        var log = Log.Current.IsLogged(LogFacility, LogLevel.Info);
        if (log)
          Log.Current.Info(LogFacility, string.Format("Job #{0} '{1}' starts.", queuedJob.Id, queuedJob.Name));
        ExecuteJob(queuedJob);
        if (log)
          Log.Current.Info(LogFacility, string.Format("Job #{0} '{1}' finished.", queuedJob.Id, queuedJob.Name));

        queuedJob.SetStatus(JobStatus.Completed);
        return;
      }
      catch (Exception e)
      {
        // Exceptions for which IsCorruptingState is true are rethrown without being recorded; the
        // finally block still runs.
        if (e.IsCorruptingState())
          throw;
        Log.Current.Error(LogFacility, string.Format("Job #{0} '{1}' failed with an exception.", queuedJob.Id, queuedJob.Name), e);

        queuedJob.Error = e;

        queuedJob.SetStatus(JobStatus.Failed);
      }
      finally
      {
        // The finally block runs on success too, since the return above does not skip it. Each job
        // is added to the completed list and taken off the running list, and Complete then wakes
        // its waiters and disposes the job.
        lock (CompletedJobsList)
        {
          CompletedJobsList.Add(queuedJob);
          CompleteRunningJob(queuedJob);
        }
        queuedJob.Complete();
      }
    }

    protected virtual void ExecuteJob(QueuedJob queuedJob)
    {
      var sessions = _services.TryGet<ISessionFactory>();
      // A job instance supplied at enqueue, or the lack of a session factory, skips creating a
      // server session. The job then runs in the named session's scope, or against the manager's
      // own services when there is no SessionId.
      if (sessions == null || queuedJob.Job != null)
      {
        if (!string.IsNullOrWhiteSpace(queuedJob.SessionId))
        {
          using (var scope = Session.CreateScope(queuedJob.SessionId))
            CreateAndExecuteJob(queuedJob,Session.Current);
        }
        else
          CreateAndExecuteJob(queuedJob, _services);
        return;
      }

      // Without a SessionId the scope owns its new session and disposes it after the job. With one
      // the session is borrowed: it lives on for the later runs, and its server session is created
      // only on its first use.
      using (var scope = Session.CreateScope(queuedJob.SessionId, string.IsNullOrEmpty(queuedJob.SessionId) ? ServiceOwnership.Owned : ServiceOwnership.Borrowed))
      {
        // A session id is recorded only after its job is created in CreateAndExecuteJob, so if
        // creating the first job fails, the next run sets the session up again.
        if (string.IsNullOrEmpty(queuedJob.SessionId) || !_initializedSessions.ContainsKey(queuedJob.SessionId))
        {
          var session = sessions.CreateSession(Session.Current, "Server");
          sessions.CreateConfigurationSession(session, "Server");
        }

        // Services resolved from this session get this manager; the session does not dispose it.
        Session.Current.Set(new Service { Id = typeof(IJobManager), Instance = this, OwnedBy = ServiceOwnership.Borrowed });
        CreateAndExecuteJob(queuedJob, Session.Current);
      }
    }

    private void CreateAndExecuteJob(QueuedJob queuedJob, IServiceLocator serviceLocator)
    {
      // The job is looked up in this order: the job cached for the session id, then the instance
      // carried by an InProcJobDescription, then a new one from the IJobFactory of the given
      // locator.
      if (queuedJob.Job == null)
      {
        if (!string.IsNullOrEmpty(queuedJob.SessionId) && _initializedSessions.ContainsKey(queuedJob.SessionId))
        {
          queuedJob.Job = _initializedSessions[queuedJob.SessionId];
        }
        else if (queuedJob.JobDescription is InProcJobDescription)
        {
          queuedJob.Job = (queuedJob.JobDescription as InProcJobDescription).Job;
        }
        else
        {
          var jobFactory = serviceLocator.Get<IJobFactory>();
          queuedJob.Job = jobFactory.CreateJob(serviceLocator, queuedJob.JobDescription);
        }
      }

      // The first job created for a session id is cached, and later jobs with that id reuse it.
      if (!string.IsNullOrEmpty(queuedJob.SessionId) && !_initializedSessions.ContainsKey(queuedJob.SessionId))
        _initializedSessions.Add(queuedJob.SessionId, queuedJob.Job);
      queuedJob.Execute();
    }

    /// <summary>
    /// Expires the completed jobs.
    /// </summary>
    private void ExpireCompletedJobs()
    {
      var now = DateTime.Now;
      lock (_jobsByIdLock)
      {
        lock (_completedJobsLock)
        {
          // The list holds jobs in completion order, so the loop drops from the front and stops at
          // the first job that has not expired. With the 2-day default, a job ended 3 days ago is
          // removed and one ended 1 day ago ends the loop. Removal from the id index makes
          // this[id] return null.
          while (_completedJobs.Count > 0)
          {
            var j = _completedJobs[0];
            if (j == null)
              break;
            if (now.Subtract(j.DateEnded) <= ExpireCompletedJobsAfter)
              break;

            _completedJobs.Remove(j);
            _jobsById.Remove(j.Id);
            Log.Current.Info(LogFacility, string.Format("Job #{1} '{0}' has expired after completion at '{2}'.", j.Name, j.Id, j.DateEnded));
          }
        }
      }
    }

    protected void SetRunningJob(QueuedJob runningJob)
    {
      lock (_completedJobsLock)
      {
        lock (_queueLock)
        {
          // A job already in the running list is ignored, so it is never counted twice.
          if (_runningJobs.Contains(runningJob))
            return;
          _runningJobs.Add(runningJob);
          SetStatus(JobManagerStatus.Executing);
        }
      }
    }

    protected void CompleteRunningJob(QueuedJob runningJob)
    {
      lock (_completedJobsLock)
      {
        lock (_queueLock)
        {
          if (!_runningJobs.Contains(runningJob))
            return;

          _runningJobs.Remove(runningJob);

          // Once Stop has set Stopped, finishing jobs do not turn the status back to Started or
          // Executing.
          if (_status == JobManagerStatus.Stopped)
            return;

          // Started is set only when nothing is running and the queue is empty; this is the signal
          // that releases Wait.
          var isEmpty = _runningJobs.Count == 0 && _queue.Count <= 0;
          SetStatus(isEmpty ? JobManagerStatus.Started : JobManagerStatus.Executing);
        }
      }
    }

    private void SetStatus(JobManagerStatus status)
    {
      // Setting the same status again neither logs nor signals waiters.
      if (_status == status)
        return;
      _status = status;
      Log.Current.Info(LogFacility, string.Format("Job manager changed status to '{0}'.", status));
      var e = _statusChanged;
      if (e != null)
        e.Set();
    }

    #endregion
  }
}
