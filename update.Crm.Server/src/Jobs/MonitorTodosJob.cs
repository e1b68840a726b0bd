/*
 * Queues a job description for each due Owner-type to-do of the current rep that has no live job.
 * The due test matches the one the execute-activity monitor uses. FilterTodoRecords then drops any
 * to-do whose linked to-do, reached through link TD/2, is not yet Completed. A to-do with no link,
 * or linked to itself, passes. A to-do passes only if no job found by its uid key has a status
 * below Cancelled and no running job carries its uid. CreateRequest takes the execution type from
 * the to-do. It splits the description one way for activation types and another way for all other
 * types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Extensions;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Links;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;

namespace update.Crm.Server.Jobs {
  public sealed class MonitorTodosJob : JobBase, IInProcJob {
    public MonitorTodosJob() {
      Name = "MonitorTodos";
    }

    #region core interfaces

    [Import] public IServiceLocator Services { get; set; }

    #endregion

    /// <summary>
    /// Every path returns null, so the work shows only as queued job descriptions.
    /// </summary>
    public override object Execute() {
      var services = Services;
      var session = services.Get<ICrmBaseSession>();
      var jobs = services.Get<IJobManager>();
      ICrmPrincipalBase user = session.User;
      DateTime now = DateTime.Now;

      var infoAreaSvc = services.GetInfoAreaService("TD");

      var orFilterNode = Filter.And(
        Filter.Equals(0, user.RepId),
        Filter.Equals(3, Filter.Value(false)),
        Filter.Equals(4, (int) TodoType.Owner),
        Filter.Or(
          Filter.Equals(18, (Int32) TodoStarted.Today),
          Filter.Equals(18, (Int32) TodoStarted.Elapsed)),
        Filter.Or(
          Filter.Less(7, Filter.Value(now.Date)),
          Filter.And(
            Filter.Equals(7, Filter.Value(now.Date)),
            Filter.Less(8, Filter.Value(now.TimeOfDay))))
        );

      // Only to-dos that survive the link check reach the job lookup.
      foreach(IBusinessObject entity in FilterTodoRecords(infoAreaSvc.Find(orFilterNode))) {
        String key = ToJobKey(entity.Uid);

          IQueuedJob job = jobs.FindJobByExternalKey(key);
        if (job == null || job.Status >= JobStatus.Cancelled) {
          // Also checks running jobs by uid, because a running job may not be found by its
          // external key lookup alone.
          if(!jobs.RunningJobs.Any(x => x.JobDescription.UID == entity.Uid.ToString()))
              jobs.Enqueue(CreateJobDescription(services, entity.Uid));
        }
      }
      return null;
    }

    /// <summary>
    /// Builds a new list and keeps the order of the input.
    /// </summary>
    private static IEnumerable<IBusinessObject> FilterTodoRecords(IEnumerable<IBusinessObject> todos) {
      var filteredTodos = new List<IBusinessObject>();
      foreach (var todo in todos) {
        var relatedTodo = todo.GetLinkedBusinessObject(LinkTools.FormatLinkName("TD", 2));
        if (relatedTodo == null || relatedTodo.Uid == todo.Uid) {
          //no relation to any todo
          filteredTodos.Add(todo);
        } else {
          //related todo -> check if already executed
          relatedTodo.CatalogValueEncoding = CatalogValueEncoding.Id;
          relatedTodo.Read(18);

          if (relatedTodo.GetCatalog<TodoState>(18) == TodoState.Completed) {
            filteredTodos.Add(todo);
          }
        }
      }

      return filteredTodos;
 
    }

    /// <summary>
    /// The external key matches ToJobKey, so the next run's FindJobByExternalKey finds this job.
    /// </summary>
    [NotNull]
    private JobDescription CreateJobDescription(IServiceLocator services, RecordUid uid) {
      var request = CreateRequest(services, uid);
      var jobName = services.GetInfoAreaService(uid.InfoAreaId).ReadReferenceString(uid);

      return new ToDoJobDescription {
        ExternalKey = ToJobKey(uid),
        ExecutionType = request.ExecutionType,
        JobName = jobName,
        // The job runs later in a session of its own, after this job's session has ended: the request goes without
        // this session's services and to-do, which the job factory reads again in the job's session.
        Request = (TodoExecutionRequest) request.Clone()
      };
    }

    /// <summary>
    /// The execution type comes from ParseExecutionType, and field 5 gives the rep the job acts
    /// for.
    /// </summary>
    private TodoExecutionRequest CreateRequest(IServiceLocator services, RecordUid uid) {
      var activity = services.GetInfoAreaService("TD");
      var todo = TodoJobTools.ReadTodo(activity, uid, activity.Schema.FieldIds);
      var executionType = TodoJobTools.ParseExecutionType(todo);
      var desc = todo.Get(34);
      char activitySeparator = TodoJobTools.ParseSeparator(desc);

      string[] activityParameters;
      int typeint;
      // The comma split applies only when the type parses as ActivationAttach or ActivationExecute
      // and the description holds a comma. With separator ';', "x;a,b" splits into x, a and b, and
      // the parameters are a and b.
      if (Int32.TryParse(executionType, out typeint) && ((typeint == (int) TodoType.ActivationAttach || typeint == (int) TodoType.ActivationExecute) && desc.Contains(","))) {
        activityParameters = desc
          .Split(new[] { activitySeparator.ToString(CultureInfo.InvariantCulture), ",", activitySeparator.ToString(CultureInfo.InvariantCulture) + "\\" }, StringSplitOptions.None)
          .Skip(1).ToArray(); 
      } else {
        // Every other case uses the escaped split, where a comma is an ordinary character.
        activityParameters = desc.SplitWithEscape(activitySeparator.ToString(CultureInfo.InvariantCulture), '\\').Skip(1).ToArray();
      }

      return new TodoExecutionRequest {
        ExecutionType = executionType, 
        TodoId = uid.ToString(), 
        OnBehalfOfRepId = todo.GetInt32(5), 
        Parameters = activityParameters, 
        Todo = todo, 
        Services = services
      };
    }

    /// <summary>
    /// The key depends only on the uid, so it stays the same across runs.
    /// </summary>
    private static String ToJobKey(RecordUid uid) {
      return uid.ToString();
    }


  }
}
