/*
 * Extends the utilization item options with days, a date range, rep ids, info areas, parent and
 * own uids, a filter set and fixed filter names. ItemLimit is nullable, so the limit can stay
 * unset.
 */
namespace update.Crm.Contracts.Services
{
    using System;
    using update.Lib.Contracts;

    public class ReadSourceUtilizationOptions : ReadUtilizationItemOptions
    {
        public int? ItemLimit { get; set; }
        public DateTime[] Days { get; set; }
        public DateTimeInterval Range { get; set; }
        public int[] RepIds { get; set; }
        public FilterSet FilterSet { get; set; }
        public string[] InfoAreaIds { get; set; }
        public RecordUid ParentUid { get; set; }
        public RecordUid Uid { get; set; }
        public string[] FixedFilterNames { get; set; }
    }
}
