/*
 * Recurrence rule made of a repeat type, an interval, weekdays and a start, with an optional end
 * by date or by count.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  using System;

  public interface IKpiScheduleRecurrence
  {
    KpiScheduleRecurrenceType Repeats { get; set; }
    int RepeatsEvery { get; set; }
    DayOfWeek[] RepeatsOn { get; set; }
    DateTime StartsOn { get; set; }
    DateTime? EndsOn { get; set; }
    int? EndsAfterCount { get; set; }
    bool HasEnd { get; }
  }
}
