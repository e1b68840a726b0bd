using System;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Runs calculations on BusinessObject, using the same inputs as trigger execution.
    /// </summary>
    public interface IExecuteCalculationsCommand : IInfoAreaCommand, IExecuteTriggerContext
    {
        /// <summary>
        /// This field is ignored. The record id is taken from 'BusinessObject.Uid'. 
        /// </summary>
        [Obsolete("This field is ignored. The record id is taken from 'BusinessObject.Uid'")]
        RecordId RecordId { get; set; }
        /// <summary>
        /// The record is identified by BusinessObject.Uid, not by RecordId.
        /// </summary>
        ExecuteCalculationsResult Execute();
    }
}
