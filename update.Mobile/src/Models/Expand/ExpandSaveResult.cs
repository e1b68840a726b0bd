/*
 * Result of saving an expand page, carrying the resulting business object.
 */
using update.Crm.Contracts.BusinessObjects;

namespace update.Mobile.Models.Expand
{
    public class ExpandSaveResult
    {
        public IBusinessObject BusinessObject { get; set; }
    }
}
