/*
 * Runs a workflow by name. Execute first asks the locator for a dedicated implementation under
 * 'Workflows/<name>' and runs that when one exists. Otherwise it passes the request to the core
 * session's workflow engine. Both routes can honour an abort predicate, and both log the request
 * and response at debug level. The core route converts contract parameters, uids and flags into
 * the core request. It polls an abortable job until it completes or is aborted, then maps the core
 * result back into the contract response, and that response is null when no result exists.
 */
namespace update.Crm.Services {
  using System;
  using System.Globalization;
  using System.Linq;
  using System.Threading;
  using update.Crm.Contracts;
  using update.Crm.Contracts.Data;
  using update.Crm.Contracts.Services;
  using update.Crm.Core.Contracts;
  using update.Crm.Extensions;
  using update.Crm.Schema;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Annotations;
  using update.Lib.Contracts.Exceptions;
  using update.Lib.Contracts.Services;
  using update.Lib.Extensions;
  using update.Lib.Logging;
  using ExecuteWorkflowRequest = update.Crm.Contracts.Services.ExecuteWorkflowRequest;
  using CoreExecuteWorkflowRequest = update.Crm.Core.Contracts.ExecuteWorkflowRequest;
  using ISession = update.Crm.Core.Contracts.ISession;
  using ErrorUids = update.Crm.Contracts.ErrorUids;

  /// <summary>
  /// Provides a service to interact with workflows.
  /// </summary>
  [Export(typeof(IWorkflowsService), Scope = "update/Session/CrmBase")]
  internal sealed class WorkflowsService : IWorkflowsService, IDisposable {
    #region Construction

    /// <summary>
    /// The locator is stored unchecked and is needed only by the core route, which reads the
    /// session from it.
    /// </summary>
    public WorkflowsService(IServiceLocator services) {
      _services = services;
    }

    #endregion

    #region Overrides

    public void Dispose() {
      Dispose(isDisposing: true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region IWorkflowsService implementation

    public ExecuteWorkflowResponse Execute(ExecuteWorkflowRequest request, Func<bool> isAbortedPredicate) {
      if (request == null) {
        throw new ArgumentNullException(nameof(request));
      }

      // If there is implementation for workflow, try to use it
      string implementedWorkflowId = "Workflows/" + request.Name;
      // A null result means no implementation is registered under that name, and control moves to
      // the core route.
      object implementedService = _services.TryCreate(implementedWorkflowId);
      if (implementedService != null) {
        return ExecuteImplementedWorkflow(implementedService, request, isAbortedPredicate);
      }

      // Otherwise fall back to the core implementation
      return ExecuteCoreWorkflow(request, isAbortedPredicate);
    }

    #endregion

    #region Implementation

    private static ExecuteWorkflowResponse ExecuteImplementedWorkflow([NotNull]object implementedWorkflow, ExecuteWorkflowRequest request, Func<bool> isAbortedPredicate) {
      LogRequest(request);
      ExecuteWorkflowResponse response;

      // If an abortable workflow needs to be executed
      IWorkflowAbortable abortableWorkflow = implementedWorkflow as IWorkflowAbortable;
      // The abortable interface is used only when a predicate is given. Without one, the object
      // must implement IWorkflow, so an object that is only abortable is rejected by the throw
      // below.
      if ((isAbortedPredicate != null) && abortableWorkflow != null) {
        response = abortableWorkflow.Execute(request, isAbortedPredicate);
      }
      else {  // Execute regular workflow
        IWorkflow workflow = implementedWorkflow as IWorkflow;
        if (workflow != null) {
          LogRequest(request);
          response = workflow.Execute(request);
        }
        else {
          throw new BusinessLogicException(ErrorUids.Workflows.InvalidWorkflow,  String.Format(CultureInfo.InvariantCulture, "Failed to execute workflow '{0}'! " +
                                                                                                "Type {1} does not implement the required interfaces 'IWorkflow' or 'IAbortableWorkflow'.",
                                                                                                                                                     request.Name, 
                                                                                                                                                     implementedWorkflow.GetType().FullName));
        }
      }

      LogResponse(request.Name, response);
      return response;
    }

    /// <summary>
    /// Returns null when the session exposes no workflow engine, and also when an abortable run is
    /// aborted before its result is taken.
    /// </summary>
    private ExecuteWorkflowResponse ExecuteCoreWorkflow([NotNull]ExecuteWorkflowRequest request, Func<bool> isAbortedPredicate) {
      var session = _services.Get<ISession>();
      IWorkflows corWorkflows = session.Workflows;
      if (corWorkflows == null) {
        return null;
      }

      string format = request.Name;
      
      ExecuteParameter[] parameters;
      if (request.Parameters == null) {
        parameters = null;
      }
      else {
        // Ensure that core parameters are initialized correctly
        // The caller has no chance to provide a valid ID
        parameters = request.Parameters.Select(p => new ExecuteParameter { Id = 0, Name = p.Name, Values = p.Values }).ToArray();
      }
      
      // Uids become base record references in the same order; a null list stays null.
      RecordReference[] records = request.Uids == null ? null : request.Uids.Select(uid => uid.ToBaseRecordReference()).ToArray();
      var coreRequest = new CoreExecuteWorkflowRequest { Records = records, Parameters = parameters, Format = format, Flags = (ExecuteFlag)request.Flags };
      ExecuteWorkflowResult coreResult = null;

      // If an abortable workflow needs to be executed
      if (isAbortedPredicate != null) {
        LogRequest(request);
   
        IJob<ExecuteWorkflowResult> job = corWorkflows.CreateJob(coreRequest);
        try {
          job.Execute();
        }
        catch (Exception ex) {
          // The workflow name is attached to the exception data before it is rethrown, so outer
          // handlers can tell which workflow failed to start.
          ex.Data.Add("WorkflowName", request.Name);
          throw;
        }
        
        // Wait for job to be completed or aborted
        while ((!isAbortedPredicate()) && (!job.IsComplete)) {
          Thread.Sleep(250);
        }

        // If not aborted, execution must be finished or failed. Report failed execution as exception
        // Rational: workflows are expected to be executed without user interactions.
        if (!isAbortedPredicate()) {
          if (job.Error != null) {
            LogError(format, job.Error);
            // A job that failed is reported as an exception rather than as a response, because no
            // user is expected to react to it.
            throw job.Error;
          }

          coreResult = job.Result;
        }
      }
      else {  // Execute regular workflow
        LogRequest(request);

        try {
          coreResult = corWorkflows.Execute(coreRequest);
        }
        catch (CoreException ex) {
          LogError(format, ex);
          throw;
        }
      }

      ExecuteWorkflowResponse response = BuildResponse(request, coreResult);
      LogResponse(format, response);
      return response;
    }

    [CanBeNull]   // Can be NULL, if workflow has no result (= aborted).
    private static ExecuteWorkflowResponse BuildResponse(ExecuteWorkflowRequest request, ExecuteWorkflowResult coreResult) {
      if (coreResult == null) {
        return null;
      }

      var response = new ExecuteWorkflowResponse { Parameters = coreResult.Parameters };

      // Load core data result and transform into contracts. Fix changed record, if a single record was passed and the core does not return the changed records
      if ((request.Uids != null) && (request.Uids.Length > 0) && ((coreResult.ChangedRecords == null) || (coreResult.ChangedRecords.Count == 0))) {
        response.ChangedRecords = new[] { new ExecuteWorkflowRecord { Uid = request.Uids[0], AccessMode = AccessMode.Write } };
      }
      else if (coreResult.ChangedRecords != null) {
        response.ChangedRecords = coreResult.ChangedRecords.Select(cr => new ExecuteWorkflowRecord { Uid = cr.ToRecordUid(), AccessMode = cr.AccessMode }).ToListOrNull();
      }

      // Load core messages and transform into contracts
      if (coreResult.Messages != null) {
        // Each core message keeps its field, type, source and text, and its info area index is
        // turned into an info area id.
        response.Messages = coreResult.Messages.Select(cm => new WorkflowMessage { FieldId = cm.FieldId, 
                                                                                   InfoAreaId = SchemaTools.ToInfoAreaId(cm.InfoAreaIndex),
                                                                                   MessageType = cm.MessageType,
                                                                                   Source = cm.Source,
                                                                                   Text = cm.Text }).ToListOrNull();
      }

      return response;
    }

    private static void LogRequest(ExecuteWorkflowRequest request) {
      // Everything else is skipped unless workflow debug logging is on, so no message strings are
      // built otherwise.
      if (!Log.Current.IsLogged(LogFacilities.Workflows, LogLevel.Debug)) {
        return;
      }

      var traceMessage = String.Format(CultureInfo.InvariantCulture, "Executing workflow '{0}'", request.Name);

      // Add records ID, if defined
      if ((request.Uids != null) && (request.Uids.Length != 0)) {
        traceMessage += "(" + request.Uids.Select(uid => uid.ToString()).Join(',') + ")";
      }

      // Add workflow parameters, if defined
      if ((request.Parameters != null) && (request.Parameters.Length != 0)) {
        traceMessage += "(" + request.Parameters.Select(ParameterToLogMessage).Join(",") + ")";
      }

      // Add execution flags, if != 0
      if (request.Flags != 0) {
        // Flags are printed in hex; a value of 10 appends '; Flags=0xa.'.
        traceMessage += String.Format(CultureInfo.InvariantCulture, "; Flags=0x{0:x}.", request.Flags);
      }

      Log.Current.Debug(LogFacilities.Workflows, traceMessage);
    }

    private static void LogResponse(string name, ExecuteWorkflowResponse result) {
      if (!Log.Current.IsLogged(LogFacilities.Workflows, LogLevel.Debug)) {
        return;
      }

      var logMessage = String.Format(CultureInfo.InvariantCulture, "Workflow '{0}' executed", name);
      // A null response, from an abort or from a missing engine, is logged with the name only.
      if (result == null) {
        Log.Current.Debug(LogFacilities.Workflows, logMessage);
        return;
      }
     
      // Add changed records, if defined
      if (result.ChangedRecords != null) {
        logMessage += "(" + result.ChangedRecords.Select(cr => cr.Uid.ToString()).Join(',') + ")";
      }

      // Add output parameters, if defined
      if (result.Parameters != null) {
        logMessage += "(" + result.Parameters.Select(ParameterToLogMessage).Join(",") + ")";
      }
      
      // Add messages, if defined
      if (result.Messages != null) {
        int numberOfMessages = result.Messages.Count;
        // A single message is shown by its text. Any other count is shown as a number, including '
        // -> 0 messages' for an empty list.
        if (numberOfMessages == 1) {
          logMessage += String.Format(CultureInfo.InvariantCulture, " -> {0}", result.Messages.First().Text);
        }
        else {
          logMessage += String.Format(CultureInfo.InvariantCulture, " -> {0} messages", numberOfMessages);
        }
      }

      Log.Current.Debug(LogFacilities.Workflows, logMessage);
    }

    private static void LogError(string name, Exception error) {
      string logMessage = String.Format(CultureInfo.InvariantCulture,  "Error executing workflow '{0}': {1}", name, error);
      Log.Current.Error(LogFacilities.Workflows, logMessage);
    }

    /// <summary>
    /// Example: no values gives 'P:empty', one value 'x' gives 'P:'x'', and values x and y give
    /// 'P:['x','y']'.
    /// </summary>
    private static string ParameterToLogMessage(ExecuteParameter parameter) {
      if ((parameter.Values == null) || (parameter.Values.Length == 0)) {
        return parameter.Name + ":empty";
      }
      
      if (parameter.Values.Length == 1) {
        return String.Format(CultureInfo.InvariantCulture, "{0}:'{1}'", parameter.Name, parameter.Values[0]);
      }

      return parameter.Name + ":[" + parameter.Values.Select(v => String.Format(CultureInfo.InvariantCulture, "'{0}'", v)).Join(',') + "]";
    }

    #endregion

    #region Construction

    private void Dispose(bool isDisposing) {
      // Disposing twice returns early; after the first call the locator is gone and the core route
      // can no longer reach the session.
      if (_isDisposed || !isDisposing) {
        return;
      }

      _services = null;
      _isDisposed = true;
    }

    #endregion

    #region Fields

    private bool _isDisposed;
    private IServiceLocator _services;

    #endregion
  }
}
