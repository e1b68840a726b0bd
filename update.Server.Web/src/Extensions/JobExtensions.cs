/*
 * Serializes queued jobs and their tasks to a channel writer as nested elements. The static
 * JobExtensions holds the logic, and JobExtensionsWrapper forwards to it so it can be resolved as
 * IJobExtensions. A job element holds its fields, a tasks array filled by the task overload, an
 * optional exception with a message localized through IErrorMessagesService, and an optional
 * result. Task data and job results are written through IChannelWriterTools.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Server.Web.Interfaces;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Extensions
{
	[ExcludeFromCodeCoverage]
	public class JobExtensionsWrapper : IJobExtensions
	{
		public void Feed(IQueuedJob job, IChannelWriter writer, IServiceLocator services)
		{
			JobExtensions.Feed(job, writer, services);
		}

		public void Feed(Task task, IChannelWriter writer)
		{
			JobExtensions.Feed(task, writer);
		}
	}

	/// <summary>
	/// Provides extensions for jobs (usually related to serialization) for web applications.
	/// </summary>
	public static class JobExtensions
	{
		/// <summary>
		/// Writes an <see cref="IQueuedJob"/> object using the given channel writer.
		/// </summary>
		/// <param name="job">An instance of the job.</param>
		/// <param name="writer">The channel writer used to realize the output.</param>
		/// <param name="services">The services used to look up localized error messages.</param>
		public static void Feed(
			this IQueuedJob job, IChannelWriter writer, IServiceLocator services)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (job == null)
			{
				throw new ArgumentNullException("job");
			}

			// Writer and job are checked before the element is opened, so a null argument never
			// leaves a half-written element behind.
			writer.WriteElementStart("job");
			{
				writer.Write("executionId", job.Id);
				// Only the external key is omitted when it is null; name and other fields are
				// always written.
				if (job.ExternalKey != null)
					writer.Write("externalKey", job.ExternalKey);
				writer.Write("name", job.Name);
				writer.Write("status", job.Status.ToString());
				writer.Write("due", job.Due);
				// DateTime.MinValue marks an unset date, so a job that has not started has no
				// dateStarted. The duration is written only once an end date exists and is
				// truncated to whole seconds, so 90.7 seconds becomes 90.
				if (DateTime.MinValue != job.DateStarted)
					writer.Write("dateStarted", job.DateStarted);
				if (DateTime.MinValue != job.DateEnded)
				{
					writer.Write("dateEnded", job.DateEnded);
					writer.Write("durationSeconds", (int) job.Duration.TotalSeconds);
				}
				writer.Write("percentComplete", job.PercentComplete);

				writer.WriteArrayStart("tasks");
				// The tasks array is always written and is empty when Tasks is null. The list is
				// locked while it is enumerated, which only excludes code that locks the same
				// list.
				if (null != job.Tasks)
				{
					lock (job.Tasks)
						foreach (var task in job.Tasks)
							Feed(task, writer);
				}
				writer.WriteArrayEnd();

				if (job.Error != null)
				{
					var serviceExtensions = ServerWebResolver.Get<IServiceExtensions>();
					var exceptionExtensions = ServerWebResolver.Get<IExceptionExtensions>();
					// With no locator, or no error-message service, the message stays null and the
					// exception is fed without localized text.
					var errorMessages = services == null ? null : serviceExtensions.TryGet<IErrorMessagesService>(services);
					var errorMessage = errorMessages != null ? errorMessages.Get(job.Error) : null;
					exceptionExtensions.Feed(job.Error, writer, errorMessage, "exception");
				}
				if (job.Result != null)
					Serialize(writer, "result", job.Result);
			}
			writer.WriteElementEnd();
		}

		/// <summary>
		/// Writes a <see cref="Task"/> object using the given channel writer.
		/// </summary>
		/// <param name="task">An instance of the task.</param>
		/// <param name="writer">The channel writer used to realize the output.</param>
		public static void Feed(this Task task, IChannelWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (task == null)
			{
				throw new ArgumentNullException("task");
			}

			writer.WriteElementStart("task");
			{
				writer.Write("name", task.Name);
				writer.Write("status", task.Status.ToString());
				if (task.Data != null)
					Serialize(writer, "data", task.Data);
			}
			writer.WriteElementEnd();
		}

		private static void Serialize(IChannelWriter writer, string name, object data)
		{
			ServerWebResolver.Get<IChannelWriterTools>().Serialize(writer, name, data);
		}
	}
}
