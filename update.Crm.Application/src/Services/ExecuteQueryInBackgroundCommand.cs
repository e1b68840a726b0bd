using System;
using System.Globalization;
using System.Text;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Formats;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Schedules a query for the server: a to-do of the server's rep (UpdateServerRepId, else the configuration's
    /// UpdateServer.RepID) on behalf of the current rep, whose strategy parameter names the server's snapshot job
    /// ("7;-n:&lt;result set name&gt;;-r:&lt;max rows&gt;;-f:&lt;1 private, 0 shared&gt;", with ";-csv" for a CSV file)
    /// and to which the query, as a query format's XML, is linked as the document "query.xml" (link 127). The server's
    /// MonitorTodos job runs it when due: at StartAt (a time of today), else at its next look.
    /// </summary>
    internal sealed class ExecuteQueryInBackgroundCommand : IExecuteQueryInBackgroundCommand
    {
        /// <summary>The execution type of the server's job that stores a query's result (TodoJob/7).</summary>
        private const string SnapshotJobType = "7";

        private const int TodoDocumentLinkId = 127;

        private readonly IServiceLocator _services;

        public ExecuteQueryInBackgroundCommand(IServiceLocator services)
        {
            _services = services;
        }

        public IQueryCommand QueryCommand { get; set; }

        public string ResultSetName { get; set; }

        public int UpdateServerRepId { get; set; }

        public bool ResultSetIsPrivate { get; set; }

        public TimeSpan? StartAt { get; set; }

        public QueryResultStorageMode StorageMode { get; set; }

        public IBusinessObject Todo { get; set; }

        public void Execute()
        {
            if (QueryCommand == null)
            {
                throw new InvalidOperationException("Failed to execute the query in the background! Missing value for property 'QueryCommand'.");
            }

            // A snapshot is found again by its name; a CSV file without a name is called "query".
            if (StorageMode == QueryResultStorageMode.QueryResultSet && string.IsNullOrEmpty(ResultSetName))
            {
                throw new ArgumentException("Failed to execute the query in the background! The result set has no name.");
            }

            IBusinessObject scheduled = _services.Get<ISchedulerService>().Schedule(new ScheduleRequest
            {
                TodoType = TodoType.Owner,
                Due = StartAt == null ? DateTime.MinValue : DateTime.Today.Add(StartAt.Value),
                Request = StrategyParameter()
            });

            var todo = new BusinessObject(_services.GetInfoAreaService("TD"), scheduled.Uid.RecordId) { CatalogValueEncoding = CatalogValueEncoding.NumericValue };
            if (UpdateServerRepId > 0)
            {
                todo.Set(0, UpdateServerRepId);
            }

            todo.Set((int)update.Crm.BusinessObjects.Todo.Fields.MessageOnBehalfOfRepId, _services.Get<ICrmBaseSession>().User.RepId);
            todo.Set((int)update.Crm.BusinessObjects.Todo.Fields.DashboardState, (int)TodoStarted.Today);
            todo.Set(21, string.IsNullOrEmpty(ResultSetName) ? "Query in the background" : "Query result " + ResultSetName);
            todo.Update();

            CreateQueryDocument(scheduled.Uid);
            Todo = scheduled;
        }

        /// <summary>The parameters of the snapshot job, each escaped for the job's split at ';' with '\'.</summary>
        private string StrategyParameter()
        {
            var parameter = new StringBuilder(SnapshotJobType);
            if (!string.IsNullOrEmpty(ResultSetName))
            {
                parameter.Append(";-n:").Append(ResultSetName.Replace("\\", "\\\\").Replace(";", "\\;"));
            }

            parameter.Append(";-r:").Append(Math.Max(QueryCommand.MaxRows, 0).ToString(CultureInfo.InvariantCulture));
            parameter.Append(";-f:").Append(ResultSetIsPrivate ? "1" : "0");
            if (StorageMode == QueryResultStorageMode.Csv)
            {
                parameter.Append(";-csv");
            }

            return parameter.ToString();
        }

        /// <summary>The query's document, written as the scheduler writes it, linked to the to-do through this command's services.</summary>
        private void CreateQueryDocument(RecordUid todo)
        {
            string xml = SchedulerDocuments.QueryToXml(_services, QueryCommand);
            Documents document = SchedulerDocuments.CreateDocument(_services, "query.xml", Encoding.UTF8.GetBytes(xml));
            new DocumentLink(_services).New(todo.AsLink(TodoDocumentLinkId), document.AsLink());
        }
    }
}
