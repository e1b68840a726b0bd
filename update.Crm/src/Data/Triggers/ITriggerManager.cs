using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Data.Triggers
{
    /// <summary>
    /// Adds registration to a trigger source. Registered triggers and scopes are found through Find
    /// and TryGet.
    /// </summary>
    internal interface ITriggerManager
        : ITriggerSource
    {
        /// <summary>
        /// Registers the specified trigger.
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        void Register([NotNull] ITrigger trigger);
        
        /// <summary>
        /// Registers the specified trigger scope.
        /// </summary>
        /// <param name="triggerScope">The trigger scope.</param>
        void Register([NotNull] TriggerScope triggerScope);
    }
}
