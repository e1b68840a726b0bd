namespace update.Crm.Contracts.Catalogs
{
  /// <summary>
  /// Specifies the contact times.
  /// </summary>
  [FixedCatalog(FixedCatalog.ContactTimesType)]
  public enum ContactTimesType
  {
    /// <summary>
    /// Specifies the normal opening hours of a business object in local time format HHmm (0-2400).
    /// </summary>
    OpeningHours = 0,

    /// <summary>
    /// Specifies the visit hours of a business object in local time format HHmm (0-2400).
    /// </summary>
    VisitHours = 1,

    /// <summary>
    /// Specifies the availability of a business object. Availability != 100% means that a given percentage of
    /// a visitor is occupied. Local time format HHmm (0 - 2400).
    /// </summary>
    /// <remarks>The time range specified in "FromTime" and "ToTime" is interpreted here as time range during which a given percentage
    /// of a visitor is occupied (availability = 100 - percent occupied).
    /// <para>If the time range does not cover at least one complete day there is only one single time range, otherwise there are
    /// two alternating ranges. For example if FromTime=12:00 and ToTime=18:00 then the time range is 12:00 to 18:00. Visits are
    /// blocked from Noon until 6 p.m. every day of the week.
    /// </para>
    /// <para>If the time range covers more than one complete day there are alternates between partially blocked and not blocked
    /// time. For example if FromTime=12:00 and ToTime=18:00 on Monday but ToTime=18:00 on Tuesday the first range is from Monday
    /// 12 p.m. to Tuesday 6 p.m. Visits are blocked from Monday Noon until Tuesday 6 p.m. The next range is from Tuesday 6 p.m.
    /// until Wednesday 12 p.m. Visits are not blocked between Tuesday 6 p.m. and Wednesday 12 p.m. After that the two ranges re-
    /// peat every week. If the starting point of the first range and its duration is changed the starting point of the following
    /// ranges is unchanged, i.e. every week on Wednesday noontime the visitors are again occupied. This cannot be changed.</para>
    /// </remarks>
    Availability = 2,

    /// <summary>
    /// Specifies local holidays of a business object.
    /// </summary>
    /// <remarks>
    /// The time range specified in "FromTime" and "ToTime" is interpreted here as the time range that is blocked from all scheduling
    /// (i.e. availability = 0).
    /// If "ToTime" is less than "FromTime" then mirrored time ranges are defined with today's date, i.e. visits are defined on all other
    /// days except the current one. In any case this blocking is repeated every year.
    /// <para>Example: if FromTime = 12:00 and ToTime = 18:00 on Monday the time range will always be from Noon until 6 p.m., regardless
    /// of whether it is hoilday time or not.</para>
    /// </remarks>
    Holiday = 3
  }
}
