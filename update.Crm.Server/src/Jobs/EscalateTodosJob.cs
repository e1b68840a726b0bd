/*
 * Scheduled job that passes its Timeout setting into one escalation update on the session's
 * collaboration component. It reports progress 0 before the call and 100 after it, and returns no
 * result.
 */
using System;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs {
  public sealed class EscalateTodosJob : JobBase {

    public EscalateTodosJob() {
      Name = "EscalateTodos";
    }

    #region core interfaces

    /// <summary>
    /// Set by import; Execute resolves the session through it, so it must be populated before the
    /// job runs.
    /// </summary>
    [Import] public IServiceLocator Services { get; set; }

    #endregion

    #region parameters

    public TimeSpan Timeout { get; set; }

    #endregion

    public override Object Execute() {
      OnProgressChange(0);

      UpdateEscalationRequest request = new UpdateEscalationRequest {
        Timeout = Timeout
      };
      var session = Services.Get<ISession>();
      session.Collaboration.UpdateEscalations(request);

      OnProgressChange(100);
      return null;
    }

   
  }
}
