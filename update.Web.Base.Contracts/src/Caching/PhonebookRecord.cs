/*
 * Identifies a phonebook hit by field, record and info area, with its last-use time.
 */
using System;

namespace update.Web.Base.Contracts.Caching
{
    public class PhonebookRecord
    {
        public int FieldId { get; set; }
        public long RecordId { get; set; }
        public string InfoAreaId { get; set; }
        public DateTime LastUsed { get; set; }
    }
}
