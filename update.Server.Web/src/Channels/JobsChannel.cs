using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Lib.Contracts.Services;
using update.Lib.Logging;
using update.Server.Web.Extensions;
using update.Server.Web.Interfaces;
using update.Server.Web.Jobs;
using update.Lib.Contracts.Jobs;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Channels
{
	[Channel]
	public class JobsChannel : Channel
	{
		#region |  NESTED CLASSES    |

		/// <summary>
		/// The options used when polling jobs.
		/// </summary>
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class PollOptions
		{
			public PollOptions()
			{
				JobNames = "*";
			}

			public string JobNames { get; set; }
			public DateTime? LastPoll { get; set; }
		}

		#endregion

		#region |  FIELDS  |

		private static IDictionary<string, IPolledJob> _polledJobs;
		private static readonly PollOptions _defaultPollOptions = new PollOptions();
		#endregion

		internal virtual PollOptions DefaultPollOptions
		{
			get { return _defaultPollOptions; }
		}

		[SuppressMessage("Microsoft.Reliability", "CA2002:DoNotLockOnObjectsWithWeakIdentity")]
		internal virtual IDictionary<string, IPolledJob> PolledJobs
		{
			get
			{
				var polledJobs = _polledJobs;
				if (null == polledJobs)
				{
					lock (typeof (JobsChannel))
					{
						if (_polledJobs == null)
						{
							const string PolledJobs = "PolledJobs/";

							var created = new Dictionary<string, IPolledJob>();

							var services = ServerWebResolver.Get<IServiceExtensions>();
							var factory = services.Get<IServiceFactory>(services.ApplicationCurrent);

							foreach (var registration in factory.Registrations)
							{
								// polled jobs are stored in their own area
								var name = registration.Id.ToString();
								if (name.StartsWith(PolledJobs))
								{
									var job = (IPolledJob) factory.CreateInstance(registration.Id);
									// add polled job for client calling for status
									created.Add(name.Substring(PolledJobs.Length), job);
									// compose the job with the application services
									services.ApplicationCurrent.Compose(job);
								}
							}
							_polledJobs = created;
						}
						polledJobs = _polledJobs;
					}
				}
				return polledJobs;
			}
		}

		/// <summary>
		/// Writes the queued, running and completed jobs.
		/// </summary>
		[ChannelMethod]
		public void GetJobList(IChannelWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			var jobManager = GetService<IJobManager>();
			writer.WriteArrayStart("jobs");
			WriteJobs(writer, jobManager.QueuedJobs);
			WriteJobs(writer, jobManager.RunningJobs);
			WriteJobs(writer, jobManager.CompletedJobs);
			writer.WriteArrayEnd();
		}

		/// <summary>
		/// Writes the job with the specified execution id.
		/// </summary>
		/// <param name="executionId">The execution id.</param>
		[ChannelMethod]
		public void GetJob(IChannelWriter writer, int executionId)
		{
			var job = GetService<IJobManager>()[executionId];
			if (null == job || !CanAccess(job))
				return;

			FeedJob(job, writer, Services);
		}

		/// <summary>
		/// Dequeues the specified execution id.
		/// </summary>
		/// <param name="executionId">The execution id.</param>
		[ChannelMethod]
		public void DequeueJob(IChannelWriter writer, int executionId)
		{
			var job = GetService<IJobManager>().Dequeue(executionId);
			if (null == job)
				return;

			FeedJob(job, writer, Services);
		}

		[ChannelMethod]
		public void CancelJob(IChannelWriter writer, int executionId)
		{
			var job = GetService<IJobManager>().Cancel(executionId);
			if (null == job)
				return;

			FeedJob(job, writer, Services);
		}

		[ChannelMethod]
		public void Poll(IChannelWriter writer, PollOptions options)
		{
			if (options == null)
				options = DefaultPollOptions;

			// get polled jobs from options or default to the polled jobs registered
			IEnumerable<IPolledJob> jobs;
			if (options.JobNames == null || options.JobNames == "*" || options.JobNames == "All")
			{
				jobs = PolledJobs.Values;
			}
			else
			{
				jobs = options.JobNames.Split(new[] {',', ';', ' '})
					.Where(PolledJobs.ContainsKey)
					.Select(jobName => PolledJobs[jobName]);
			}
			writer.WriteElementStart("jobs");
			foreach (var job in jobs)
			{
				job.Execute(Services, writer, options.LastPoll);
			}
			writer.WriteElementEnd();
		}

		internal virtual bool CanAccess(IQueuedJob job)
		{
			return null != job;
		}

		internal virtual void WriteJobs(IChannelWriter writer, IEnumerable<IQueuedJob> jobs)
		{
			foreach (var job in jobs.Where(CanAccess))
				FeedJob(job, writer, Services);
		}

		internal virtual void FeedJob(IQueuedJob job, IChannelWriter writer, IServiceLocator services)
		{
			if (job == null)
			{
				throw new ArgumentNullException("job");
			}
			ServerWebResolver.Get<IJobExtensions>().Feed(job, writer, services);
		}
	}
}
