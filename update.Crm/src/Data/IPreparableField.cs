using System.Linq;

namespace update.Crm.Data
{
    /// <summary>
    /// Used internally to specify the field's preparation state.
    /// </summary>
    /// <remarks>
    /// As the logic to setup special fields has moved from colmun definition to
    /// manager's query execution, all 'once only' code must be executed
    /// in 'PrepareField' routine. Using this interface, 'PrepareField' can
    /// execute this code without double casting.
    /// </remarks>
    internal interface IPreparableField
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is prepared.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is prepared; otherwise, <c>false</c>.
        /// </value>
        bool IsPrepared { get; set; }
    }
}
