using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Inputs shared by the trigger command and the calculation command.
    /// </summary>
    public interface IExecuteTriggerContext
    {
        /// <summary>
        /// Gets or sets the name of the trigger to execute.
        /// </summary>
        string TriggerName { get; set; }
        IList<IBusinessObjectLink> Links { get; set; }
        int[] FieldIds { get; set; }
        IBusinessObject BusinessObject { get; set; }
        AccessMode AccessMode { get; set; }
    }
}
