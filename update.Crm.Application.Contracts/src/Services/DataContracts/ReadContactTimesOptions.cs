/*
 * Options for reading the contact times of record Uid: which ContactTimesType to read and whether
 * holidays are included.
 */
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Contracts.Services.DataContracts
{
    public class ReadContactTimesOptions
    {
        #region Properties
        public RecordUid Uid { get; set; }
        public ContactTimesType ContactTimesType { get; set; }
        public bool IncludeHolidays { get; set; }
        #endregion
    }
}
