/*
 * Scheduled job that triggers a rep hierarchy update on the session's account management
 * component. It reports progress 0 before the call and 100 after it, and returns no result.
 */
using System;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs {
  public sealed class UpdateRepHierarchyJob : JobBase {

    public UpdateRepHierarchyJob() {
      Name = "UpdateRepHierarchy";
    }

    #region core interfaces

    /// <summary>
    /// Filled by import; Execute resolves the session from it, so it must be set before the job
    /// runs.
    /// </summary>
    [Import] public IServiceLocator Services { get; set; }

    #endregion

    #region parameters

    public TimeSpan Timeout { get; set; }

    #endregion

    public override Object Execute() {
      OnProgressChange(0);

      var session = Services.Get<ISession>();
      session.AccountManagement.UpdateRepHierarchy();

      OnProgressChange(100);
      return null;
    }
  }
}
