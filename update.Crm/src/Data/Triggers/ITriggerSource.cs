using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data.Triggers
{
    /// <summary>
    /// Special service to retrieve triggers.
    /// </summary>
    internal interface ITriggerSource
    {
        /// <summary>
        /// Finds zero or more triggers that match the specified scope.
        /// </summary>
        /// <param name="match">The scope.</param>
        /// <returns>The <see cref="IEnumerable&lt;T&gt;"/> collection of matching triggers.</returns>
        [NotNull]
        IEnumerable<TriggerScope> Find([NotNull] TriggerScope match);

        /// <summary>
        /// Tries to get an trigger instance.
        /// </summary>
        /// <param name="triggerName">The trigger name.</param>
        /// <param name="trigger">The <see cref="ITrigger"/> instance.</param>
        /// <returns>True for success, otherwise false.</returns>
        bool TryGet(string triggerName, out ITrigger trigger);
    }
}
