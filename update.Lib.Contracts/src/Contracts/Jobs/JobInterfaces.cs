using System;
using System.Collections.Generic;
using System.Xml;
using update.Lib.Contracts.Services;

namespace update.Lib.Contracts.Jobs {
    /// <summary>
    /// A unit of work run by the job manager.
    /// </summary>
    public interface IJob {
        string Name { get; set; }
        object Execute();
        event EventHandler<ProgressEventArgs> Progress;
    }

    /// <summary>
    /// A job that can be cancelled while it runs.
    /// </summary>
    public interface ICancellableJob : IJob {
        void Cancel();
    }

    /// <summary>
    /// A job that always runs in the server process, never in the out-of-process executor.
    /// </summary>
    public interface IInProcJob : IJob {
    }

    /// <summary>
    /// Creates the job of a job description.
    /// </summary>
    public interface IJobFactory {
        IJob CreateJob(IServiceLocator services, JobDescription jobDescription);
    }

    /// <summary>
    /// A job in the job manager's queue.
    /// </summary>
    public interface IQueuedJob {
        int Id { get; }
        string Name { get; }
        string ExternalKey { get; }
        JobStatus Status { get; }
        IJob Job { get; }
        JobDescription JobDescription { get; }
        Exception Error { get; }
        object Result { get; }
        DateTime DateStarted { get; }
        DateTime DateEnded { get; }
        TimeSpan Duration { get; }
        DateTime Due { get; }
        string SessionId { get; }
        int PercentComplete { get; }
        IList<Task> Tasks { get; }
        void Wait();
        bool Wait(TimeSpan timeout);
    }

    /// <summary>
    /// Queues, schedules and runs jobs.
    /// </summary>
    public interface IJobManager : IInitAndDisposableService {
        int MaxNumberOfConcurentJobs { get; set; }
        IJobSchedule Schedule { get; }
        IEnumerable<IQueuedJob> QueuedJobs { get; }
        IEnumerable<IQueuedJob> RunningJobs { get; }
        IEnumerable<IQueuedJob> CompletedJobs { get; }
        IQueuedJob this[int id] { get; }
        IQueuedJob Enqueue(JobDescription jobDescription);
        IQueuedJob Enqueue(JobDescription jobDescription, IJob job);
        IQueuedJob Dequeue(int id);
        IQueuedJob Cancel(int id);
        IQueuedJob FindJobByExternalKey(string externalKey);
        void Start();
        void Stop();
        void Init(XmlNode node);
    }

    /// <summary>
    /// Enqueues the jobs that are due.
    /// </summary>
    public interface IJobScheduler {
        void Schedule(IJobManager jobManager);
    }

    /// <summary>
    /// A cron schedule of job descriptions.
    /// </summary>
    public interface IJobSchedule : IJobScheduler {
        /// <summary>Adds a job description under a cron schedule and returns its key.</summary>
        string Add(string schedule, JobDescription jobDescription);
        void Remove(string key);
    }

    /// <summary>
    /// Describes a job to run.
    /// </summary>
    [Serializable]
    public class JobDescription : ICloneable {
        public virtual string UID { get; set; }
        public string JobName { get; set; }
        public string ExternalKey { get; set; }
        public string SessionId { get; set; }
        public DateTime Due { get; set; }

        public object Clone() {
            return Clone((JobDescription)MemberwiseClone());
        }
        /// <summary>Completes the member-wise copy <paramref name="newJobDescription"/> (derived descriptions copy their own references).</summary>
        protected virtual JobDescription Clone(JobDescription newJobDescription) {
            return newJobDescription;
        }
    }

    /// <summary>
    /// A job description that carries its job instance.
    /// </summary>
    public class InProcJobDescription : JobDescription {
        public IJob Job { get; set; }
    }

    /// <summary>
    /// A job description from the schedule settings: a service id or a job type, and the settings element.
    /// </summary>
    [Serializable]
    public class ScheduledJobDescription : JobDescription {
        public string ServiceId { get; set; }
        public Type JobType { get; set; }
        public string ConfigurationXml { get; set; }
    }

    /// <summary>
    /// The status of a queued job; the finished states come last.
    /// </summary>
    public enum JobStatus {
        Waiting = 1,
        Pending = Waiting,
        Executing = 2,
        Cancelled = 3,
        Canceled = Cancelled,
        Completed = 4,
        Succeeded = Completed,
        Failed = 5
    }

    /// <summary>
    /// The progress of a job.
    /// </summary>
    public class ProgressEventArgs : EventArgs {
        public int PercentComplete { get; set; }
        public IList<Task> Tasks { get; set; }
    }

    /// <summary>
    /// A step of a job, reported with its progress.
    /// </summary>
    [Serializable]
    public class Task {
        public string Name { get; set; }
        public TaskStatus Status { get; set; }
        public object Data { get; set; }
    }

    /// <summary>
    /// The status of a job step.
    /// </summary>
    public enum TaskStatus {
        Scheduled,
        Running,
        Completed,
        Finished = Completed,
        Incomplete,
        Failed
    }
}
