using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;

namespace update.Crm.Data.Triggers
{
    /// <summary>
    /// Specifies the interface for a trigger.
    /// Triggers are used to execute arbitrary code after a data manipulation event, like Create, Update or Delete...
    /// </summary>
    public interface ITrigger
    {
        /// <summary>
        /// Gets the name of the trigger.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Executes the trigger's action in the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The result of the trigger's execution.</returns>
        TriggerResult Execute(IExecuteTriggerContext context);
    }
}
