/*
 * Runs a data export as a to-do job. Optional parameters pick the export format and the target
 * file, and the session's import/export service creates the export job. That job's progress events
 * are relayed through this job's own progress notification, between explicit 0 and 100 percent
 * updates.
 */
using System;
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
	[Export(Scope = "$transient", Name = "TodoJob/22")]
	internal class ExecuteExportJob : TodoJobBase
	{
		protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
		{
			OnProgressChange(0);

			ISession session = services.Get<ISession>();

			// set (optional) arguments
			JobExportOptions arguments = new JobExportOptions { OnBehalfOfRepId = request.OnBehalfOfRepId };
			string[] jobArguments = request.Parameters;

			// Index 0 is the format name and index 1 a file path whose environment variables, such
			// as %TEMP%, are expanded. An empty path leaves FileName unset.
			if (jobArguments != null)
			{
				if (jobArguments.Length > 0)
					arguments.FormatName = request.Parameters[0];

				if (jobArguments.Length > 1 && request.Parameters[1].Length > 0)
				{
					string path = request.Parameters[1];
					arguments.FileName = Environment.ExpandEnvironmentVariables(path);
				}
			}

			// execute export job
			IJob importJob = session.ImportExport.CreateExportJob(arguments);
			importJob.Progress += OnProgress;
			ImportExportResults results = (ImportExportResults)importJob.Execute();

			OnProgressChange(100);

			// Result code 0 counts as success; the summary becomes the message in either case.
			return new TodoExecutionResponse { Success = results.Code == 0, Message = results.Summary };
		}

		/// <summary>
		/// Forwards the inner job's percent and task list as a new ProgressEventArgs through this
		/// job's own progress notification.
		/// </summary>
		private void OnProgress(object sender, ProgressEventArgs e)
		{
			int percentComplete = e.PercentComplete;
			OnProgressChange(new ProgressEventArgs { PercentComplete = percentComplete, Tasks = e.Tasks });
		}
	}
}
