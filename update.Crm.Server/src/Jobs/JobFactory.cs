using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using update.Crm.Base.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Crm.Server.TodoJobs;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Server.Jobs
{
	[Export(typeof(IJobFactory), Scope = "update/Application")]
	public class JobFactory : IJobFactory
	{
		private const int ToDoEmpIdFieldId = 5;
		private const int ToDoRemarkFieldId = 34;

		/// <summary>
		/// The type checks run in the order to-do, scheduled, in-process; any other description
		/// type throws.
		/// </summary>
		public IJob CreateJob(IServiceLocator services, JobDescription jobDescription)
		{
			if (jobDescription is ToDoJobDescription)
			{
				ToDoJobDescription todoJobDescription = jobDescription as ToDoJobDescription;

				// Completing the request first means the job receives a Request that already holds
				// the to-do record and the services.
				InitToDoJobRequest(services, todoJobDescription.Request);

				// The ExternalKey is parsed as the to-do's record uid, which is used for the error
				// text and the job name.
				return CreateToDoJob(services, RecordUid.Parse(jobDescription.ExternalKey), todoJobDescription);
			}

			if (jobDescription is ScheduledJobDescription)
			{
				return CreateScheduledJob(services, jobDescription as ScheduledJobDescription);
			}

			if (jobDescription is InProcJobDescription)
			{
				return (jobDescription as InProcJobDescription).Job;
			}

			throw new Exception("Unknown jod description type");
		}

		private void InitToDoJobRequest(IServiceLocator services, TodoExecutionRequest request)
		{
			// Existing services and an already loaded to-do are kept. Only missing ones are filled
			// in, and the to-do is read with every field id of the TD info area schema.
			if (request.Services == null)
				request.Services = services;

			if (request.Todo != null)
				return;

			IInfoAreaService infoAreaService = services.GetInfoAreaService("TD");
			IBusinessObject todo = TodoJobTools.ReadTodo(infoAreaService, RecordUid.Parse(request.TodoId), infoAreaService.Schema.FieldIds);
			request.Todo = todo;
		}

		[NotNull]
		private IJob CreateToDoJob(IServiceLocator services, RecordUid uid, ToDoJobDescription jobDescription)
		{
			string todoType = jobDescription.ExecutionType;
			string serviceId = string.Format(CultureInfo.InvariantCulture, "TodoJob/{0}", todoType);

			// A null result means no job is registered under this id, and it is turned into a
			// NotSupportedException that names the uid and type.
			ITodoJob job = services.TryCreate<ITodoJob>(serviceId);
			if (job == null)
			{
				throw new System.NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to create job for to-do {0}! Execution type '{1}' is not supported.", uid, todoType));
			}

			job.Request = jobDescription.Request;
			// The job's name is the to-do's reference string, read from the to-do's own info area.
			job.Name = services.GetInfoAreaService(uid.InfoAreaId).ReadReferenceString(uid);

			return job;
		}

		[NotNull]
		private IJob CreateScheduledJob(IServiceLocator services, ScheduledJobDescription jobDescription)
		{
			IServiceFactory factory = services.Get<IServiceFactory>();

			IJob job = null;
			// A non-empty ServiceId wins. Otherwise the configured type is instantiated directly
			// and then composed, so imports such as the Services property can be supplied.
			if (!string.IsNullOrEmpty(jobDescription.ServiceId))
			{
				job = (IJob) factory.CreateInstance((ServiceId) jobDescription.ServiceId);
			}
			else
			{
				job = (IJob) ActivatorTools.CreateInstance(jobDescription.JobType);

				services.Compose(job);
			}

			// A null job, from either creation path, stops scheduling with an explanation of the
			// two XML attributes.
			if (job == null)
				throw new System.InvalidOperationException("Failed to add job to schedule! Either XML attribute 'serviceId' or 'type' must reference a type implementing interface 'IJob'.");

			job.Name = jobDescription.JobName;

			IInitable<XPathNavigator> jobInit = job as IInitable<XPathNavigator>;
			// Configuration is applied only to jobs implementing IInitable<XPathNavigator>, and
			// only when XML is present.
			if (jobInit != null && !string.IsNullOrEmpty(jobDescription.ConfigurationXml))
			{
				using (StringReader stringReader = new StringReader(jobDescription.ConfigurationXml))
				{
					XPathDocument doc = new XPathDocument(stringReader);
					XPathNavigator nav = doc.CreateNavigator();
					// Init looks up names such as "FormatName" relative to the navigator.
					// Positioned at the document root, those lookups would not reach the job
					// element's children.
					nav.MoveToChild(XPathNodeType.Element); // Position at job element

					jobInit.Init(nav);
				}
			}

			return job;
		}

		[NotNull]
		public static IJob CreateJob(IServiceLocator services, RecordUid uid)
		{
			// Unlike the description path, here the whole request is built from the stored to-do
			// record.
			TodoExecutionRequest request = CreateRequest(services, uid);

			string todoType = request.ExecutionType;
			string serviceId = string.Format(CultureInfo.InvariantCulture, "TodoJob/{0}", todoType);

			ITodoJob job = services.TryCreate<ITodoJob>(serviceId);
			if (job == null)
			{
				throw new System.NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to create job for to-do {0}! Execution type '{1}' is not supported.", uid, todoType));
			}

			job.Request = request;
			job.Name = services.GetInfoAreaService(uid.InfoAreaId).ReadReferenceString(uid);

			return job;
		}

		private static TodoExecutionRequest CreateRequest(IServiceLocator services, RecordUid uid)
		{
			IInfoAreaService infoAreaService = services.GetInfoAreaService("TD");
			IBusinessObject todo = TodoJobTools.ReadTodo(infoAreaService, uid, infoAreaService.Schema.FieldIds);

			string executionType = TodoJobTools.ParseExecutionType(todo);

			string parameter = todo.Get(ToDoRemarkFieldId);
			char sep = TodoJobTools.ParseSeparator(parameter);

			string[] parameters;

			int value;
			// Types 12 and 17 whose remark contains a comma are split on the separator and on
			// commas, without escape handling. For example, with separator ';' the remark "x;1,2"
			// yields {"1", "2"}.
			if (int.TryParse(executionType, out value) && ((value == 12) || (value == 17)) && parameter.Contains(","))
			{
				// 12 = Generic: Execute a search browser to-do
				// 17 = Build calendars
				parameters = parameter.Split(new string[] { sep.ToString(CultureInfo.InvariantCulture), ",", sep.ToString(CultureInfo.InvariantCulture) + "\\" }, System.StringSplitOptions.None).Skip(1).ToArray();
			}
			else
			{
				// all other to-do types
				parameters = parameter.SplitWithEscape(sep.ToString(CultureInfo.InvariantCulture), '\\').Skip(1).ToArray();
			}

			return new TodoExecutionRequest
					   {
						   ExecutionType = executionType,
						   Todo = todo,
						   OnBehalfOfRepId = todo.GetInt32(ToDoEmpIdFieldId, 0),
						   Parameters = parameters,
						   Services = services
					   };
		}
	}
}
