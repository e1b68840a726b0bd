/*
 * Runs a to-do job that builds calendars. It reads a from date, a to date and optional calendar
 * ids from the to-do's parameters and passes them in one options object to the session's
 * collaboration service. It reports success with a loaded message, or, through the error override,
 * the same message followed by the exception text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Base;
using update.Crm.Base.Extensions;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
	[Export(Scope = "$transient", Name = "TodoJob/17")]
	internal class BuildCalendarsJob : TodoJobBase
	{
		protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
		{
			BuildCalendarsOptions options = new BuildCalendarsOptions { OnBehalfOfRepId = request.OnBehalfOfRepId };

			string[] parameters = request.Parameters;
			// Both dates are required; with fewer than two entries the job throws before it
			// touches the session.
			if (parameters.Length < 2)
			{
				throw new InvalidOperationException("Failed to generate calendar! Invalid parameters.");
			}

			options.From = TodoJobTools.ParseDate(parameters[0]);
			options.To = TodoJobTools.ParseDate(parameters[1]);

			options.CalendarIds = new List<int>();
			// Every entry after the two dates is a calendar id, parsed as an int with the current
			// culture. For example, parameters {from, to, "4", "9"} give CalendarIds [4, 9],
			// exactly two parameters give an empty list, and a non-numeric id throws.
			for (int i = 2; i < parameters.Length; i++)
			{
				options.CalendarIds.Add(int.Parse(parameters[i], CultureInfo.CurrentCulture));
			}

			ISession session = services.Get<ISession>();
			session.Collaboration.BuildCalendars(options);

			// The error response below uses the same resource string, so the two messages differ
			// only by the appended exception text.
			return new TodoExecutionResponse { Success = true, Message = session.LoadString(33141) };
		}

		protected override TodoExecutionResponse CreateErrorResponse(Exception ex)
		{
			ISession session = Services.Get<ISession>();

			return
				new TodoExecutionResponse { Success = false, Message = session.LoadString(33141) + "\r\n\r\n" + ex.Message };
		}
	}
}
