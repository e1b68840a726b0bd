using System;

namespace update.Crm.Contracts.Services.DataContracts
{
    /// <summary>
    /// One contact-time entry for a day, with optional morning and afternoon ranges and an optional
    /// holiday period.
    /// </summary>
    public class ContactTime
    {
        #region Properties
        public RecordUid Uid { get; set; }
        public int Day { get; set; }
        /// <summary>
        /// Null means no time is set for that half of the day.
        /// </summary>
        public TimeSpan? MorningFrom { get; set; }
        public TimeSpan? MorningTo { get; set; }
        public TimeSpan? AfternoonFrom { get; set; }
        public TimeSpan? AfternoonTo { get; set; }
        public bool Invalid { get; set; } // not pefectly represented/supported by the UI schedule control, expressed as a freetext entry in the UI

        /// <summary>
        /// Holiday bounds stay null unless holidays were requested when reading.
        /// </summary>
        public DateTime? HolidayFrom { get; set; }
        public DateTime? HolidayTo { get; set; }
        #endregion
  }
}
