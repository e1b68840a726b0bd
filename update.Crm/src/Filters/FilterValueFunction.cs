using System;
using update.Lib;

namespace update.Crm.Filters
{
    /// <summary>
    /// Specifies special functions in a filter value that can be applied to a field
    /// value before comparison.
    /// </summary>
    public enum FilterValueFunction
    {
        /// <summary> No special function is applied. </summary>
        None = 0,

        /// <summary>Use only day value of the DateTime value.</summary>
        DateDay,
        /// <summary>Use only month value of the DateTime value.</summary>
        DateMonth,
        /// <summary>Use only year value of the DateTime value.</summary>
        DateYear,
        /// <summary>Use only quarter value of the DateTime value.</summary>
        DateQuarter,
        /// <summary>Use only week value of the DateTime value.</summary>
        DateWeek,
        /// <summary>Use only day of the week value of the DateTime value.</summary>
        DateDayOfWeek,
        /// <summary>Use only weekend value of the DateTime value.</summary>
        DateWeekend,
        /// <summary>Use only holiday value of the DateTime value.</summary>
        Holiday,

        /// <summary>Use hour value of the Time value.</summary>
        TimeHour,
        /// <summary>Use minute value of the Time value.</summary>
        TimeMinute,
        /// <summary>Use second value of the Time value.</summary>
        TimeSecond,
        /// <summary>Use millisecond value of the Time value.</summary>
        TimeMillisecond,
        /// <summary>Use daypart value of the DateTime value.</summary>
        TimeDayPart,

        /// <summary>Use a regular expression to express the filter condition.</summary>
        RegularExpression,

        /// <summary>
        /// Has no summary. It sits between RegularExpression and the reserved values.
        /// </summary>
        GeoDistance,
        /// <summary>The id number part of a record reference field.</summary>
        IdNumber,

        /// <summary>reserved function (not supported yet).</summary>
        Sum = 1000,
        /// <summary>reserved function (not supported yet).</summary>
        Count = 1001,
    }
}
