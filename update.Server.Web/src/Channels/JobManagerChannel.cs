using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Lib.Contracts.Jobs;
using update.Lib.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Channels
{
	[Channel]
	[ExcludeFromCodeCoverage]
	public class JobManagerChannel : Channel
	{
		/// <summary>
		/// Gets the jobs.
		/// </summary>
		/// <returns></returns>
		[ChannelMethod]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[Obsolete("Use JobsChannel.GetJobList instead")]
		public IList<Job> GetJobs()
		{
			var jobs = new List<Job>();
			var jobManager = Services.TryGet<IJobManager>();
			if (null != jobManager)
			{
				jobs.AddRange(jobManager.QueuedJobs.Select(ToJob("Queued")));
				jobs.AddRange(jobManager.RunningJobs.Select(ToJob("Executing")));
				jobs.AddRange(jobManager.CompletedJobs.Select(ToJob("Completed")));
			}
			return jobs;
		}

		private static Func<IQueuedJob, Job> ToJob(string state)
		{
			return (job) => new Job
			               {
			               	State = state,
			               	Name = job.Name,
			               	Due = job.Due,
			               	Error = WebError.From(job.Error),
			               	Id = job.Id,
			               	ExternalKey = job.ExternalKey,
							Status = job.Status,
							DateStarted = job.DateStarted,
							DateEnded = job.DateEnded,
							Duration = job.Duration,
							PercentComplete = job.PercentComplete,
							Result = job.Result

			               };
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class Job
		{
			public string State { get; set; }
			public string Name { get; set; }
			public DateTime Due { get; set; }
			public WebError Error { get; set; }
			public int Id { get; set; }
			public string ExternalKey { get; set; }
			public JobStatus Status { get; set; }
			public DateTime DateStarted { get; set; }
			public DateTime DateEnded { get; set; }
			public TimeSpan Duration { get; set; }
			public int PercentComplete { get; set; }
			public object Result { get; set; }
		}
	}
}
