using System;
using System.Collections.Generic;
using System.IO;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/14", Scope = "$transient")]
    internal class BatchUpdateJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            BatchUpdateRequest updateRequest = new BatchUpdateRequest { OnBehalfOfRepId = request.OnBehalfOfRepId };

            // parse parameters
            string postponeUnit = null;
            // A null array, or a shorter one, leaves InfoAreaId null and the postpone unit unset,
            // so no postponement happens later.
            string[] parameters = request.Parameters;
            if (parameters != null)
            {
                if (parameters.Length > 0)
                    updateRequest.InfoAreaId = request.Parameters[0];
                if (parameters.Length > 1)
                    postponeUnit = request.Parameters[1];
            }

            // load XML from linked documents
            IList<string> xmlTexts = TodoJobTools.LoadLinkedDocumentsText(request.Todo, "query.xml", "defaultvalues.xml");
            // The texts come back in argument order: index 0 holds query.xml and index 1 holds
            // defaultvalues.xml.
            updateRequest.QueryFormatXml = xmlTexts[0];
            updateRequest.DefaultValuesFormatXml = xmlTexts[1];

            // define a temp file for the log
            string logFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // The same path is returned in FileNames at the end, whichever branch runs below.
            updateRequest.LogFileName = logFileName;

            //Configurations: call methods
            BatchOperationResponse response;
            // This stays false unless OnMassDataOperation returns true, so a missing service, a
            // non-enterprise installation or an exception all fall through to the session update.
            bool useAssignmentResults = false;

            if (Application.IsEnterpriseVersion)
            {
                try
                {
                    //1. Get necessary assignment results
                    var configurationAssignmentService = services.Get<IConfigurationAssignmentService>();
                    if (configurationAssignmentService != null)
                    {
                        //massen update
                        //Args
                        string formatXml = updateRequest.QueryFormatXml;
                        // formatXml is passed by ref, so the service may rewrite the query; only
                        // the query is copied back into the request.
                        string defaultValuesXml = updateRequest.DefaultValuesFormatXml;

                        //Method
                        useAssignmentResults = configurationAssignmentService.OnMassDataOperation(
                            services,
                            ref formatXml,
                            defaultValuesXml
                        );

                        //Result
                        updateRequest.QueryFormatXml = formatXml;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed: it is logged as a warning when a logger exists,
                    // and the job goes on with the query XML it had before the call.
                    var configurationAssignmentLogger = services.Get<IConfigurationAssignmentLogger>();
                    if (configurationAssignmentLogger != null)
                    {
                        configurationAssignmentLogger.ExceptionWarning($"Exception thrown during execution of {"OnMassDataOperation"}.", ex);
                    }
                }
            }

            //2. if necessary result is null, go via new session
            if (useAssignmentResults)
            {
                // The configuration handled the operation, so the session update is skipped and
                // the summary is fixed text.
                response = new BatchOperationResponse { Summary = "Mass update operation finished." };
            }
            else
            {
                response = services.Get<ISession>().BatchUpdate(updateRequest);
            }

            //Configurations: call methods End

            TodoState state = TodoState.Finished;
            if (!string.IsNullOrEmpty(postponeUnit))
                state = TodoJobTools.PostponeTodo(request.Todo, postponeUnit);

            // check if the job has been running for long
            DateTime shouldEndTime = request.Todo.GetDateTime(11, 12);
            bool inProgress = DateTime.Now < shouldEndTime;

            return new TodoExecutionResponse
            {
                Success = true,
                Message = response.Summary, // show summary
                InProgress = inProgress,
                FileNames = new[] { logFileName },
                State = state
            };
        }
    }
}
