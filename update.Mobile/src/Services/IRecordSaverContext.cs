using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Mobile.Models;

namespace update.Mobile.Services
{
    /// <summary>
    /// Defines a context which is used later at saving record's custom saving logic.
    /// </summary>
    public interface IRecordSaverContext
    {
        /// <summary>
        /// Gets or sets the record being saved.
        /// </summary>
        IBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// Gets saved relational metadata.
        /// </summary>
        IList<IBusinessObjectLink> Links { get; set; }
        
        /// <summary>
        /// Gets the raw model.
        /// </summary>
        IList<ISaveModel> SaveModels { get; set; }
    }
}
