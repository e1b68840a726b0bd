/*
 * Command that sends a query to the given reps under a target name, with a notification message,
 * and can overwrite existing copies. HasErrors and the Sent event report the outcome.
 */
namespace update.Crm.Contracts.Data
{
  using System.Collections.Generic;
  using update.Crm.Contracts;
  using update.Lib.Contracts;

  public interface ISendQueryCommand : ICommand
  {
    IQueryCommand QueryCommand { get; set; }

    object OriginalQueryDefinition { get; set; }

    /// <summary>
    /// Crm-Reps
    /// </summary>
    IEnumerable<int> ToRepIds { get; set; }

    string QueryTargetName { get; set; }

    string NotifyMessage { get; set; }

    bool OverwriteExisting { get; set; }

    bool HasErrors { get; }

    System.EventHandler<SendQueryActionEventArgs> Sent { get; set; }
  }
}
