/*
 * Runs a data import as a to-do job, shaped like the export job, with a third optional parameter
 * controlling the import protocol. Progress from the created import job is relayed to this job,
 * and the response carries the result summary plus the protocol text.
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
	[Export(Scope = "$transient", Name = "TodoJob/21")]
	internal class ExecuteImportJob : TodoJobBase
	{
		protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
		{
			OnProgressChange(0);

			ISession session = services.Get<ISession>();

			// set (optional) arguments
			JobImportOptions arguments = new JobImportOptions { OnBehalfOfRepId = request.OnBehalfOfRepId };
			string[] jobArguments = request.Parameters;

			// Index 0 is the format name and index 1 the import file path with environment
			// variables expanded; an empty path leaves FileName unset.
			if (jobArguments != null)
			{
				if (jobArguments.Length > 0)
					arguments.FormatName = request.Parameters[0];

				if (jobArguments.Length > 1 && request.Parameters[1].Length > 0)
				{
					string path = request.Parameters[1];
					arguments.FileName = Environment.ExpandEnvironmentVariables(path);
				}

				// Only "1" or "0" sets CreateProtocol. Any other non-empty value, such as "yes",
				// leaves it at its default, as does an empty or missing third parameter.
				if (jobArguments.Length > 2 && request.Parameters[2].Length > 0)
				{
					if (request.Parameters[2] == "1")
						arguments.CreateProtocol = true;

					else if (request.Parameters[2] == "0")
						arguments.CreateProtocol = false;
				}
			}

			// execute import
			IJob importJob = session.ImportExport.CreateImportJob(arguments);
			importJob.Progress += OnProgress;
			ImportExportResults results = (ImportExportResults)importJob.Execute();

			OnProgressChange(100);
			// Text holds the protocol's string form when one was produced, otherwise an empty
			// string.
			return new TodoExecutionResponse { Success = results.Code == 0, Message = results.Summary, Text = results.ComProtocol != null ? results.ComProtocol.ToString() : string.Empty };
		}

		/// <summary>
		/// Copies the inner job's percent and tasks into a new ProgressEventArgs and reports it as
		/// this job's progress.
		/// </summary>
		private void OnProgress(object sender, ProgressEventArgs e)
		{
			int percentComplete = e.PercentComplete;

			OnProgressChange(new ProgressEventArgs {PercentComplete = percentComplete, Tasks = e.Tasks});
		}
	}
}
