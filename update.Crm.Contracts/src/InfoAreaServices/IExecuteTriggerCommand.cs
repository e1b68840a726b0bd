/*
 * Runs the trigger set up through IExecuteTriggerContext and returns a TriggerResult.
 */
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IExecuteTriggerCommand : IInfoAreaCommand, IExecuteTriggerContext 
    {
        TriggerResult Execute();
    }
}
