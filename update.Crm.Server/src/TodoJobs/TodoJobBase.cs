/*
 * Base class for jobs that run a to-do record. Execute first claims the to-do by switching its
 * dashboard state to InProgress in its own transaction, then starts change tracking and calls the
 * subclass's Execute overload. Afterwards, unless the execution type is ExecuteActivity,
 * ProcessResponse writes the outcome back: execution time, state, a message record, attached
 * result files, and finally deletion of those files. BatchDeleteJob is a helper for subclasses
 * that runs a batch delete described by a linked query.xml document and returns a response that
 * ProcessResponse understands.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;
using ISession = update.Crm.Core.Contracts.ISession;
using Message = update.Crm.BusinessObjects.Message;

 namespace update.Crm.Server.TodoJobs
{
    internal abstract class TodoJobBase : JobBase, ITodoJob
    {
        public TodoExecutionRequest Request { get; set; }

        /// <summary>
        /// Captured when Execute starts and later stored as the to-do's last execution date and
        /// time.
        /// </summary>
        private DateTime StartDate { get; set; }

        //Get a reference to the IoC service locator.
        [Import]
        protected IServiceLocator Services { get; set; }

        /// <summary>The method that does the real work.</summary>
        public override object Execute()
        {
            StartDate = DateTime.Now;

            // A to-do that is already Finished, InProgress or Error is skipped: nothing is
            // executed and no response is written back.
            if (!MarkTodoInProgress())
            {
                return new TodoExecutionResponse { Message = "SKIPPED" };
            }

            //NOTE: This BeginTrackChanges must be placed after MarkTodoInProgress!
            Request.Todo.BeginTrackChanges();

            // This stays null when the subclass throws a corrupting-state exception, in which case
            // the finally block falls back to the default response.
            TodoExecutionResponse response = null;
            try
            {
                response = Execute(Services, Request);
                return response;
            }
            catch (Exception ex)
            {
                // Corrupting-state exceptions are rethrown without building an error response, so
                // the finally block writes the default response (Finished, not successful), which
                // ends up as Error.
                if (ex.IsCorruptingState())
                {
                    throw;
                }
                // The response is assigned before rethrowing so that the finally block records the
                // exception message on the to-do even though the exception still propagates to the
                // caller.
                response = CreateErrorResponse(ex);
                throw;
            }
            finally
            {
                // ExecuteActivity requests skip the whole write-back, so nothing in this class
                // resets the InProgress state set by MarkTodoInProgress for them. Note that the
                // write-back uses Request.Services, not the imported Services property.
                if (Request.ExecutionType != "ExecuteActivity")
                {
                    Console.WriteLine("Creating respose");
                    ProcessResponse(response ?? CreateDefaultResponse(), Request.Services);
                }
            }
        }

        /// <summary>
        /// Subclass work for one to-do. It must return a response; its State and Success decide how
        /// ProcessResponse updates the to-do.
        /// </summary>
        [NotNull]
        protected abstract TodoExecutionResponse Execute([NotNull]IServiceLocator services, [NotNull]TodoExecutionRequest request);

        protected virtual TodoExecutionResponse CreateDefaultResponse()
        {
            return new TodoExecutionResponse();
        }

        /// <summary>
        /// The error response keeps the default Finished state, and with Success false
        /// ProcessResponse turns this into the Error state.
        /// </summary>
        protected virtual TodoExecutionResponse CreateErrorResponse(Exception ex)
        {
            return new TodoExecutionResponse { Message = ex.Message, Success = false };
        }

        private bool MarkTodoInProgress()
        {
            var services = Services;
            IInfoAreaService todoInfoArea = services.GetInfoAreaService("TD");

            using (ITransaction transaction = services.Get<ITransactionService>().BeginTransaction())
            {
                IBusinessObject td = TodoJobTools.ReadTodo(todoInfoArea, Request.Todo.Uid, new[] { (int)Todo.Fields.DashboardState });

                switch (td.GetCatalog<TodoState>((int)Todo.Fields.DashboardState))
                {
                    case TodoState.Finished:
                    case TodoState.InProgress:
                    case TodoState.Error:
                        return false;
                    default:
                        td.Set((int)Todo.Fields.DashboardState, (int)TodoState.InProgress);
                        td.Update();
                        transaction.Commit();
                        break;
                }
            }
            return true;
        }

        private void ProcessResponse([NotNull]TodoExecutionResponse response, IServiceLocator services)
        {
            var session = services.Get<ISession>();

            // The message starts with this catalog text, followed by the OK or error text
            // depending on Success, plus ": " and response.Message when that is not empty.
            var state = services.Get<ICatalogsService>().CodeToText(FieldUid.From("TD", 4), 5);
            var message = String.Format(CultureInfo.InvariantCulture, "{0} {1}", state, session.LoadString(response.Success ? (int)MobileBase.Texts.ResultOk : (int)MobileBase.Texts.ErrorProtocolling));
            if (!String.IsNullOrEmpty(response.Message))
            {
                message += ": " + response.Message;
            }

            // Taken before the transaction and used as the creation or update time of the message
            // record.
            var updateTimestamp = DateTime.Now;

            using (ITransaction transaction = services.Get<ITransactionService>().BeginTransaction())
            {
                var td = Request.Todo;
                td.Set((int)Todo.Fields.DateLastExecutionDate, StartDate);
                td.Set((int)Todo.Fields.TimeLastExecutionTime, StartDate.TimeOfDay);
                // The response state is written first and may be overwritten with Error just
                // below.
                td.Set((int)Todo.Fields.DashboardState, (int)response.State);

                DateTime lastExecutionDate = DateTime.Now;
                // A finished to-do gets its pause date and time set to now. Other states, such as
                // DefinedInTodo returned by PostponeTodo, keep the pause values already on the
                // record.
                if (response.State == TodoState.Finished)
                {
                    td.Set((int)Todo.Fields.DatePause, lastExecutionDate);
                    td.Set((int)Todo.Fields.TimePause, lastExecutionDate.TimeOfDay);
                }
                // Example: the default response (Finished, Success false) stores Error rather than
                // Finished.
                if (response.State == TodoState.Finished && !response.Success)
                {
                    td.Set((int)Todo.Fields.DashboardState, (int)TodoState.Error);
                }

                // This ends the change tracking that Execute started after claiming the to-do.
                td.EndTrackChanges(TrackChangesOperation.Update);
                // We need to explicitely to update here otherwise the datechanged and timechanged fields 
                // will not be updated even if we use a trackchanges to an already opened businessobject.
                td.Update();

                // These two fields are needed by UpdateOrCreateMessage (the representative id) and
                // by the condition below that decides whether they are cleared.
                td.Read((int)Todo.Fields.MessageOnBehalfOfRepId, (int)Todo.Fields.LinkedRecordModule);

                IBusinessObject md = UpdateOrCreateMessage(td, services, updateTimestamp, message, response);

                // Each listed path that still exists becomes a new document linked to the message
                // record; missing paths are silently skipped.
                if (response.FileNames != null)
                {
                    IBusinessObjectLink link = md.AsLink(127);
                    IDocumentsService documentsService = services.Get<IDocumentsService>();
                    foreach (var filePath in response.FileNames)
                    {
                        if (File.Exists(filePath))
                        {
                            var document = new Documents(services) { Name = Path.GetFileName(filePath) };
                            document.New();
                            documentsService.SaveDocument(document.Uid, filePath);
                            new DocumentLink(services).New(link, document.AsLink());
                        }
                    }
                }

                // The link fields are cleared and the to-do is linked to the message record unless
                // the execution type is "7" and the linked record module is "Q1"; in that case
                // both fields are left untouched.
                if (Request.ExecutionType != "7" || td.Get((int)Todo.Fields.LinkedRecordModule) != "Q1") 
                {
                    td.Clear((int)Todo.Fields.MessageOnBehalfOfRepId);
                    td.Clear((int)Todo.Fields.LinkedRecordModule);
                    td.Update(md.AsLink());
                }
                transaction.Commit();
            }

            // Files are deleted only after the commit, so an exception in the transaction leaves
            // them on disk. File.Delete does not throw for paths that no longer exist.
            if (response.FileNames != null)
            {
                foreach (var fileName in response.FileNames)
                {
                    File.Delete(fileName);
                }
            }
        }

        /// <summary>
        /// Reuses the to-do's linked MD record when there is one and overwrites its representative
        /// id, date, time, type, message and text; otherwise it creates a new message linked to the
        /// to-do with the same values. A null to-do yields null.
        /// </summary>
        private static IBusinessObject UpdateOrCreateMessage(IBusinessObject todo, IServiceLocator services, DateTime date, string messageText, TodoExecutionResponse response)
        {
            if (todo == null)
            {
                return null;
            }

            IBusinessObject md = todo.GetLinkedBusinessObject(LinkTools.FormatLinkName("MD"));
            if (md == null)
            {
                md = new Message(services)
                {
                    RepGrpID = todo.GetInt32((int)Todo.Fields.MessageOnBehalfOfRepId),
                    CreationDate = date,
                    CreationTime = date.TimeOfDay,
                    MessageType = 6.ToString(CultureInfo.InvariantCulture),
                    Message_ = messageText,
                    Text = response.Text
                };
                md.New(todo.AsLink());
            }
            else
            {
                md.Set((int)Message.Fields.OnBehalfOfRepId, todo.GetInt32((int)Todo.Fields.MessageOnBehalfOfRepId));
                md.Set((int)Message.Fields.Date, date);
                md.Set((int)Message.Fields.Time, date.TimeOfDay);
                md.Set((int)Message.Fields.MessageType, 6.ToString(CultureInfo.InvariantCulture));
                md.Set((int)Message.Fields.Message, messageText);
                md.Set((int)Message.Fields.Text, response.Text);
                md.Update(todo.AsLink());
            }
            return md;
        }

        /// <summary>
        /// Prepares and runs a batch delete for a subclass. The first parameter overrides
        /// updateRequest.InfoAreaId, and the second parameter is a postpone frequency such as "3d"
        /// or "2m". Missing parameters leave the caller's info area and skip postponing.
        /// </summary>
        protected TodoExecutionResponse BatchDeleteJob(IServiceLocator services, TodoExecutionRequest request, BatchUpdateRequest updateRequest)
        {
            if (services == null)
            {
                throw new ArgumentNullException("IServiceLocator services");
            }
            if (request == null)
            {
                throw new ArgumentNullException("TodoExecutionRequest request");
            }
            if (updateRequest == null)
            {
                throw new ArgumentNullException("BatchUpdateRequest updateRequest");
            }
            string postpone = null;
            var parameters = request.Parameters;
            if (parameters != null)
            {
                if (parameters.Length > 0)
                {
                    updateRequest.InfoAreaId = request.Parameters[0];
                }
                if (parameters.Length > 1)
                {
                    postpone = request.Parameters[1];
                }
            }
            // This throws InvalidOperationException when no document named query.xml is linked to
            // the to-do; its text becomes the query definition.
            var requestNames = TodoJobTools.LoadLinkedDocumentsText(request.Todo, "query.xml");
            updateRequest.QueryFormatXml = requestNames[0];
            // The log goes to a uniquely named temp file, which is returned in FileNames so that
            // ProcessResponse attaches it to the message and then deletes it.
            var logFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            updateRequest.LogFileName = logFileName;
            var response = services.Get<ISession>().BatchDelete(updateRequest);

            var todoState = TodoState.Finished;

            // With a frequency, the state becomes DefinedInTodo while the next run still falls
            // before the pause limit; otherwise it stays Finished.
            if (!String.IsNullOrEmpty(postpone))
            {
                // Postpone the task. (The method returns finished, if the task should not be postponed anymore!)
                todoState = TodoJobTools.PostponeTodo(request.Todo, postpone);
            }

            // The pause limit is read after postponing. When it lies in the future, InProgress is
            // reported as true.
            var pauseUntil = request.Todo.GetDateTime((int)Todo.Fields.DatePause, (int)Todo.Fields.TimePause);
            var isPaused = DateTime.Now < pauseUntil;

            // Success is reported as true whenever the batch delete returns, so failures surface
            // only as exceptions.
            return new TodoExecutionResponse
            {
                Success = true,
                Message = response.Summary,
                InProgress = isPaused,
                FileNames = new[] { logFileName },
                State = todoState
            };
        }
    }
}
