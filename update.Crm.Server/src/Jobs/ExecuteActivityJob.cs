/*
 * Executes the marketing activity linked to a to-do and decides from the to-do's own date and time
 * whether the work is still in progress. It reads that date before calling the campaign-management
 * service and re-reads it afterwards. If the date moved forward, the response reports InProgress;
 * otherwise it reports Successful.
 */
using System;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
	[Export(Scope = "$transient", Name = "TodoJob/ExecuteActivity")]
	internal class ExecuteActivityJob : TodoJobBase
	{
		private const int ToDoDateFieldId = 7;
		private const int ToDoTimeFieldId = 8;

		protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
		{
			OnProgressChange(0);

			IBusinessObject todo = request.Todo;
			// The activity is found through the $GenericLink link; without one, the job throws
			// rather than call the service.
			IBusinessObject activity = todo.GetLinkedBusinessObject("$GenericLink");
			if (activity == null)
				throw new InvalidOperationException("Failed to generate activity! No marketing activity linked to todo.");

			// Captured before execution so it can be compared with the value re-read afterwards.
			DateTime fromDate = todo.GetDateTime(ToDoDateFieldId, ToDoTimeFieldId);
			ExecuteActivityRequest executeRequest = new ExecuteActivityRequest
															 {
																 OnBehalfOfRepId = request.OnBehalfOfRepId,
																 RecordId = activity.Uid.RecordId.ToInt64()
															 };

			IServiceLocator servicesLocator = Services;
			ISession session = servicesLocator.Get<ISession>();
			session.CampaignManagement.ExecuteActivity(executeRequest);

			OnProgressChange(100);

			// Re-reads only the date and time fields from storage; without this, the in-memory
			// to-do would still hold fromDate and the comparison would always be false.
			todo.Read(ToDoDateFieldId, ToDoTimeFieldId);
			DateTime toDate = todo.GetDateTime(ToDoDateFieldId, ToDoTimeFieldId);

			// Example: a fromDate of 10:00 today and a toDate of 10:00 tomorrow gives InProgress;
			// an unchanged date gives Successful.
			bool inProgress = fromDate < toDate;
			return new TodoExecutionResponse
			{
				Success = true,
				InProgress = inProgress,
				State = inProgress ? TodoState.InProgress : TodoState.Successful
			};
		}
	}
}
