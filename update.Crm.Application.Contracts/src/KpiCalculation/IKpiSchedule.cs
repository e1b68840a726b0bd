/*
 * When a KPI calculation starts, when it may end, and how it recurs.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  using System;

  public interface IKpiSchedule
  {
    DateTime Start { get; set; }

    DateTime? End { get; set; }

    IKpiScheduleRecurrence Recurrence { get; set; }
  }
}
