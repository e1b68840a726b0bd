using System;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;

namespace update.Crm.Server.Jobs {
  public sealed class MonitorExecuteActivityTodosJob : JobBase, IInProcJob {
    public MonitorExecuteActivityTodosJob() {
      Name = "MonitorExecuteActivityTodosJob";
    }

    #region core interfaces

    [Import] public IServiceLocator Services { get; set; }
    
    #endregion

    /// <summary>
    /// Every path returns null, so the work shows only as jobs in the job manager.
    /// </summary>
    public override object Execute() {
      var services = Services;
      var session = services.Get<ICrmBaseSession>();
      var jobs = services.Get<IJobManager>();
      ICrmPrincipalBase user = session.User;
      DateTime now = DateTime.Now;

      // Example at 10:30 today: a to-do dated yesterday matches, one dated today at 09:00 matches,
      // and one dated today at 11:00 does not.
      var filter = Filter.And(
        Filter.Equals(0, user.RepId),
        Filter.Equals(3, Filter.Value(false)),
        Filter.Equals(4, (int) TodoType.ExecuteActivity),
        Filter.Or(
          Filter.Equals(18, (Int32) TodoStarted.Today),
          Filter.Equals(18, (Int32) TodoStarted.Elapsed)),
        Filter.Or(
          Filter.Less(7, Filter.Value(now.Date)),
          Filter.And(
            Filter.Equals(7, Filter.Value(now.Date)),
            Filter.Less(8, Filter.Value(now.TimeOfDay))))
      );


      // Restricts matches to records for this station or all stations, for this rep, this rep's
      // group or everyone, and whose communication is not complete.
      var filter2 = Filter.And(
        Filter.NotEquals(4, Filter.Value(false)),
        Filter.Or(
          Filter.Equals(5, (int) StationIdentifier.All),
          Filter.Equals(5, session.Application.StationNumber)),
        Filter.Or(
          Filter.Equals(6, user.RepId),
          Filter.Equals(6, 0),
          Filter.Equals(6, user.RepGroupId)),
        Filter.NotEquals(15, (int) IntegrationStatus.CommunicationComplete),
        Filter.NotEquals(15, (int) IntegrationStatus.CommunicationCompleteWithErrors)
      );

      var query = new QueryCommand {
        MaxRows = -1
      };
      // Each Where follows the table it is chained after: filter on TD, the integration-type
      // exclusion on AK reached through link 126, and filter2 on AD.
      query.Statement
        .From("TD")
        .Where(filter)
        .With("AK")
        .UsingLinkId(126)
        .Where(Filter.NotEquals(15, (int) IntegrationType.Antidote))
        .With("AD")
        .Where(filter2);

      IQueryResultSet results = query.Execute(Services);
      // A null result set ends the run with nothing queued.
      if (results == null) {
        return null;
      }

      foreach(var row in results.Rows) {
        // Column 0 holds the to-do itself, and its uid keys and builds the job.
        IBusinessObject activity = row[0];
        String key = ToJobKey(activity.Uid);

        IQueuedJob job = jobs.FindJobByExternalKey(key);
        // A job with this key whose status sorts below Cancelled blocks a second job for the same
        // to-do.
        if (job == null || job.Status >= JobStatus.Cancelled) {
          jobs.Enqueue(CreateJob(services, activity.Uid), key);
        }
      }
      return null;
    }

    /// <summary>
    /// The key depends only on the uid, so it stays the same across runs.
    /// </summary>
    private static String ToJobKey(RecordUid uid) {
      return uid.ToString();
    }

    [NotNull]
    public static IJob CreateJob(IServiceLocator services, RecordUid uid) {
      // The job's display name is the record's reference string, read from the info area named in
      // its uid.
      var job = services.Create<ITodoJob>((ServiceId) "TodoJob/ExecuteActivity");
      job.Request = CreateRequest(services, uid);
      job.Name = services.GetInfoAreaService(uid.InfoAreaId).ReadReferenceString(uid);
      return job;
    }

    /// <summary>
    /// Reads all schema fields of the to-do, and field 5 supplies the rep the job acts for. If
    /// ParseSeparator gives ';', a description "x;a;b" yields the parameters a and b.
    /// </summary>
    private static TodoExecutionRequest CreateRequest(IServiceLocator services, RecordUid uid) {
      var activity = services.GetInfoAreaService("TD");
      var todo = activity.Read(uid, activity.Schema.FieldIds);

      var desc = todo.Get(34);
      char activitySeparator = TodoJobTools.ParseSeparator(desc);

      // The first separator-split piece of the description is skipped; the remaining pieces are
      // the activity parameters, and a backslash escapes the separator.
      var activityParameters = desc.SplitWithEscape(activitySeparator.ToString(CultureInfo.InvariantCulture), '\\').Skip(1).ToArray(); 
      return new TodoExecutionRequest {
        ExecutionType = "ExecuteActivity", 
        Todo = todo, 
        TodoId = uid.ToString(), 
        OnBehalfOfRepId = todo.GetInt32(5), 
        Parameters = activityParameters, 
        Services = services
      };
    }
  }
}
