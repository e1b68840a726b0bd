/*
 * Checks the host's job manager. Enqueued FuncJobs run and record either a result or an error.
 * ExecuteNow turns cron schedule entries into waiting jobs due at their next time. Dequeuing or
 * cancelling a scheduled job lets its schedule queue the next run. Wait releases every thread
 * blocked on a job.
 */
using System;
using System.Linq;
using System.Threading;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Jobs;
using update.Lib.Extensions;
using update.Lib.Jobs;
using Xunit;

namespace update.Lib.Tests
{
    public class JobTests
    {
        [Fact]
        public void JobManagerRunsEnqueuedJobAndSchedulesCronJobs()
        {
            using (new TestHost())
            {
                var jobs = Application.Current.Get<IJobManager>();

                // Wait blocks until the job has finished.
                var job = jobs.Enqueue(new JobDescription { JobName = "answer" }, new FuncJob<int>(() => 42));
                job.Wait();
                Assert.Equal(JobStatus.Completed, job.Status);
                Assert.Equal(42, job.Result);

                // The exception is stored in Error with status Failed; Wait does not rethrow it.
                var failed = jobs.Enqueue(new JobDescription { JobName = "broken" }, new FuncJob<int>(() => { throw new InvalidOperationException("broken"); }));
                failed.Wait();
                Assert.Equal(JobStatus.Failed, failed.Status);
                Assert.Equal("broken", failed.Error.Message);

                var before = DateTime.Now;
                // A daily schedule at 03:00, local time.
                jobs.Schedule.Add("0 3 * * *", new JobDescription { JobName = "nightly" });
                ((JobManager)jobs).ExecuteNow();
                // Today's 03:00 if it is still ahead, otherwise tomorrow's: at 10:00 the job is
                // due 03:00 next day, at 01:00 it is due 03:00 the same day.
                var expected = before.Date.AddHours(3);
                if (expected <= before) expected = expected.AddDays(1);
                // Single fails if the schedule produced no "nightly" job or more than one.
                var nightly = jobs.QueuedJobs.Single(j => j.JobDescription.JobName == "nightly");
                Assert.Equal(expected, nightly.Due);
                Assert.Equal(JobStatus.Waiting, nightly.Status);
            }
        }

        [Fact]
        public void DequeueOfAWaitingJobKeepsTheQueueRunning()
        {
            using (new TestHost())
            {
                var jobs = Application.Current.Get<IJobManager>();
                jobs.Schedule.Add("0 3 * * *", new JobDescription { JobName = "nightly" });
                jobs.Schedule.Add("0 4 * * *", new JobDescription { JobName = "early" });
                ((JobManager)jobs).ExecuteNow();
                var nightly = jobs.QueuedJobs.Single(j => j.JobDescription.JobName == "nightly");

                // Dequeue returns the job it removed from the queue.
                Assert.Same(nightly, jobs.Dequeue(nightly.Id));
                var job = jobs.Enqueue(new JobDescription { JobName = "answer" }, new FuncJob<int>(() => 42));
                // The 20-second bound turns a stalled queue into a failure instead of a hang.
                Assert.True(job.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(42, job.Result);
                // The dequeued job no longer holds back its schedule, which queues its next run.
                Assert.Equal(new[] { "early", "nightly" }, jobs.QueuedJobs.Select(j => j.JobDescription.JobName).OrderBy(name => name));
            }
        }

        [Fact]
        public void ACancelledScheduledJobIsQueuedAgainForItsNextTime()
        {
            using (new TestHost())
            {
                var jobs = Application.Current.Get<IJobManager>();
                jobs.Schedule.Add("0 3 * * *", new JobDescription { JobName = "nightly" });
                ((JobManager)jobs).ExecuteNow();
                var nightly = jobs.QueuedJobs.Single();

                // Cancel returns the cancelled job itself.
                Assert.Equal(JobStatus.Cancelled, jobs.Cancel(nightly.Id).Status);
                ((JobManager)jobs).ExecuteNow();
                // After cancelling, the next ExecuteNow queues the following day's run.
                Assert.Equal(nightly.Due.AddDays(1), jobs.QueuedJobs.Single().Due);
            }
        }

        [Fact]
        public void EveryThreadWaitingOnAQueuedJobIsReleasedWhenItCompletes()
        {
            using (new TestHost())
            using (var gate = new ManualResetEvent(false))
            {
                var jobs = Application.Current.Get<IJobManager>();
                // The job blocks on the gate so both threads start waiting before it can complete.
                var job = jobs.Enqueue(new JobDescription { JobName = "answer" }, new FuncJob<int>(() => { gate.WaitOne(); return 42; }));
                var released = new bool[2];
                // Each thread stores Wait's result in its own slot of released.
                var waiters = new[] { 0, 1 }.Select(i => new Thread(() => released[i] = job.Wait(TimeSpan.FromSeconds(5)))).ToList();
                waiters.ForEach(t => t.Start());
                // Waits until both threads are blocked before opening the gate, so each Wait
                // begins before completion.
                Assert.True(SpinWait.SpinUntil(() => waiters.All(t => t.ThreadState == ThreadState.WaitSleepJoin), TimeSpan.FromSeconds(5)));

                gate.Set();
                waiters.ForEach(t => t.Join());
                Assert.Equal(new[] { true, true }, released);
                // A zero timeout returns true at once for a job that has already finished.
                Assert.True(job.Wait(TimeSpan.Zero));
                Assert.Equal(42, job.Result);
            }
        }
    }
}
