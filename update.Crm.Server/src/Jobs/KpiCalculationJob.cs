/*
 * Runs a scheduled KPI calculation as a to-do job. It checks that the parameters name the K1 info
 * area and a result record id, runs the calculation, and asks the service to reschedule the to-do.
 * The to-do is reported Open when rescheduled, otherwise Successful.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Server.Jobs
{
	[Export(Scope = "$transient", Name = "TodoJob/22")]
	internal class KpiCalculationJob : TodoJobBase
	{
		private const int DueDateFieldId = 11;
		private const int DueTimeFieldId = 12;

		protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
		{
			string[] parameters = request.Parameters;
			// Invalid input is returned as a failed response rather than thrown.
			if (parameters == null || parameters.Length < 2)
				return	new TodoExecutionResponse
							{
								Success = false, 
								Message = "Invalid number of parameters"
							};

			string entity = request.Parameters[0];
			if (string.IsNullOrEmpty(entity) || entity != "K1")
				return	new TodoExecutionResponse
							{
								Success = false, 
								Message = "Invalid info area"
							};

			// The second parameter is a 64-bit record number; non-numeric text throws.
			RecordId resultId = RecordId.FromInt64(long.Parse(request.Parameters[1]));
			
			IKpiCalculationService kpiCalculationService = services.Get<IKpiCalculationService>();
			bool success = kpiCalculationService.ScheduledExecution(resultId);
			// Rescheduling is attempted whether or not the calculation succeeded.
			bool isRescheduled = kpiCalculationService.RescheduleExecution(resultId, request.Todo);
			
			DateTime dueDate = request.Todo.GetDateTime(DueDateFieldId, DueTimeFieldId);
			bool inProgress = DateTime.Now < dueDate;

			return	new TodoExecutionResponse
						{ 
							Success = success, 
							Message = "KPI calculation finished", 
							InProgress = inProgress,
							State = isRescheduled ? TodoState.Open : TodoState.Successful
						};
		}
	}
}
