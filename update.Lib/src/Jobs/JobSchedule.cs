/*
 * Keeps cron-scheduled job templates under random GUID keys and, each time Schedule is called,
 * enqueues the next occurrence of every template on a job manager. A template is skipped while its
 * last enqueued job, found by external key, is still pending, or while a running job has the
 * template's UID. Every read and write of the dictionary happens under its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NCrontab;

using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Lib.Jobs
{
  [Export(typeof(IJobSchedule), Scope = "$transient")]
  internal sealed class JobSchedule : IJobSchedule, IJobScheduler
  {
    private class ScheduledItem
    {
      public JobDescription JobDescription { get; set; }

      public CrontabSchedule Schedule { get; set; }

      public string JobKey { get; set; }

      public DateTime Due { get; set; }
    }

    private readonly IDictionary<string, ScheduledItem> _schedules =
      new Dictionary<string, ScheduledItem>(StringComparer.Ordinal);

    public void Remove(string key)
    {
      if (key == null) throw new ArgumentNullException("key");

      lock (_schedules)
      {
        _schedules.Remove(key);
      }
    }

    public string Add(string schedule, JobDescription jobDescription)
    {
      if (schedule == null) throw new ArgumentNullException("schedule");
      if (jobDescription == null) throw new ArgumentNullException("jobDescription");

      // Parses before locking, so an invalid cron expression throws and nothing is stored.
      CrontabSchedule crontabSchedule = CrontabSchedule.Parse(schedule);

      string key = NewScheduleKey();

      lock (_schedules)
      {
        _schedules.Add(key, new ScheduledItem
        {
          Schedule = crontabSchedule,
          Due = DateTime.Now,
          JobDescription = jobDescription
        });
      }

      return key;
    }

    public void Schedule(IJobManager jobManager)
    {
      lock (_schedules)
      {
        foreach (ScheduledItem schedule in _schedules.Values)
        {
          if (schedule.JobKey != null)
          {
            IQueuedJob previousJob = jobManager.FindJobByExternalKey(schedule.JobKey);
            if (previousJob != null && previousJob.Status == JobStatus.Pending) continue;
          }

          if (jobManager.RunningJobs.Any(x => x.JobDescription.UID == schedule.JobDescription.UID)) continue;

          // Advances from the previous due time, not from now: a template added at 10:20 with
          // hourly "0 * * * *" yields 11:00 on the first call and 12:00 on the next, even if the
          // calls come late.
          schedule.Due = schedule.Schedule.GetNextOccurrence(schedule.Due);

          IQueuedJob queuedJob = jobManager.Enqueue(CreateJobDescription(schedule), null);
          if (queuedJob != null) schedule.JobKey = queuedJob.ExternalKey;
        }
      }
    }

    private static JobDescription CreateJobDescription(ScheduledItem schedule)
    {
      if (schedule.JobDescription != null)
      {
        var newJobDescr = schedule.JobDescription.Clone() as JobDescription;

        newJobDescr.Due = schedule.Due;
        newJobDescr.ExternalKey = NewJobKey(schedule);

        return newJobDescr;
      }

      return new ScheduledJobDescription
      {
        Due = schedule.Due,
        ExternalKey = NewJobKey(schedule)
      };
    }

    private static string NewJobKey(ScheduledItem schedule)
    {
      return Guid.NewGuid() + " " + schedule.Schedule;
    }

    private static string NewScheduleKey()
    {
      return Guid.NewGuid().ToString();
    }
  }
}
