using System.Collections.Generic;

namespace update.Crm.Contracts.Services.DataContracts
{
    /// <summary>
    /// Contact times read for one record, together with the UID they belong to.
    /// </summary>
    public class ContactTimes
    {
        #region Properties
        public IList<ContactTime> Items { get; set; }
        public RecordUid ForUid { get; set; } // the UID of the infoarea record that we fetched contact times for
        #endregion
    }
}
