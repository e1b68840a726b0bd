using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Runs the plausibility check for a record, either new or existing, before it is written.
    /// </summary>
    public interface ICheckPlausibilityCommand : IInfoAreaCommand
    {
        #region -- Input properties ---------------------------------------------------------------

        /// <summary>
        /// Gets or sets the record id of the record being checked. Set this property
        /// to a new record id (see TabFileNo class) to check a new (unwritten) record.
        /// </summary>
        RecordId RecordId { get; set; }        

        /// <summary>
        /// Gets or sets the business object links. These are the links to be written
        /// if the new time plausibility check returns OK. The list may be empty, but
        /// not null.
        /// </summary>
        IList<IBusinessObjectLink> Links { get; set; }

        /// <summary>
        /// Gets or sets the field id of the fields being changed (!!!NOT!!! the fields
        /// to be checked, which is determined by looking up the fields to be checked in
        /// SYSMASKEN.DAT); may be null. Null does !!!NOT!!! mean "don't check any fields",
        /// but "check all fields".
        /// </summary>        
        int[] FieldIds { get; set; }

        /// <summary>
        /// Gets or sets the new values for the fields being changed; may also contain fields
        /// not specified in 'fieldIds'. This collection can contain virtual fields (e.g. w_24).
        /// </summary>
        IBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// Gets or sets the OldValue property.
        /// </summary>
        string OldValue { get; set; }

        #endregion
        #region -- Output properties --------------------------------------------------------------

        /// <summary>
        /// Returns the result of the check; the input properties must be set before this call.
        /// </summary>
        PlausibilityCheckResult Execute();

        #endregion
    }
}
