namespace update.Lib.Contracts {
    /// <summary>
    /// Number formats of <see cref="ITypeConverter"/>; names that mean one format share its value.
    /// </summary>
    public enum TypeConverterNumberValueType {
        /// <summary>Grouped number.</summary>
        Number = 0,
        Default = Number,
        Regular = Number,
        Generic = Number,
        /// <summary>Plain digits of the number format.</summary>
        Decimal = 1,
        Integer = Decimal,
        Invariant = Decimal,
        /// <summary>Grouped number with the amount postfix.</summary>
        Amount = 2,
        Currency = Amount,
        /// <summary>Grouped number with the percent postfix.</summary>
        Percent = 3
    }

    /// <summary>
    /// Date formats of <see cref="ITypeConverter"/>; names that mean one format share its value.
    /// </summary>
    public enum TypeConverterDateStringType {
        /// <summary>Display date.</summary>
        Date = 0,
        Default = Date,
        Normal = Date,
        Short = Date,
        /// <summary>Display date and time (hours, minutes).</summary>
        DateTimeHHMM = 1,
        NoTimezone = DateTimeHHMM,
        /// <summary>Display date and time (with seconds).</summary>
        DateTimeHHMMSS = 2,
        /// <summary>Display date and time (with milliseconds).</summary>
        DateTimeHHMMSSTTT = 3,
        /// <summary>Display time (hours, minutes).</summary>
        TimeHHMM = 4,
        /// <summary>Display time (with seconds).</summary>
        TimeHHMMSS = 5,
        /// <summary>Display time (with milliseconds).</summary>
        TimeHHMMSSTTT = 6,
        /// <summary>yyyyMMdd.</summary>
        YYYYMMDD = 7,
        WToken = YYYYMMDD,
        /// <summary>yyyy-MM-dd.</summary>
        Iso8601Date = 8,
        IsoDate = Iso8601Date,
        Invariant = Iso8601Date,
        /// <summary>HH:mm:ss.fff.</summary>
        Iso8610Time = 9,
        /// <summary>yyyy-MM-ddTHH:mm:ss.fff.</summary>
        Iso8601DateTime = 10,
        Iso = Iso8601DateTime,
        Xml = Iso8601DateTime,
        XmlSchema = Iso8601DateTime,
        XmlFormatted = Iso8601DateTime,
        XmlLocal = Iso8601DateTime
    }

    /// <summary>
    /// Time formats of <see cref="ITypeConverter"/>; names that mean one format share its value.
    /// </summary>
    public enum TypeConverterTimeStringType {
        /// <summary>Display time (hours, minutes).</summary>
        TimeHHMM = 0,
        Time = TimeHHMM,
        Default = TimeHHMM,
        Normal = TimeHHMM,
        Short = TimeHHMM,
        LocalTime = TimeHHMM,
        /// <summary>Display time (with seconds).</summary>
        TimeHHMMSS = 1,
        HoursMinutesSeconds = TimeHHMMSS,
        /// <summary>Display time (with milliseconds).</summary>
        TimeHHMMSSTTT = 2,
        HoursMinutesSecondsMilliseconds = TimeHHMMSSTTT,
        /// <summary>HHmm.</summary>
        HHMM = 3,
        Wtoken = HHMM,
        /// <summary>HHmmss.</summary>
        HHMMSS = 4,
        FiveCharWithSeconds = HHMMSS,
        /// <summary>HHmmssfff.</summary>
        HHMMSSTTT = 5,
        /// <summary>HH:mm:ss.fff.</summary>
        Iso8601Time = 6,
        Iso = Iso8601Time,
        Xml = Iso8601Time
    }
}
