/*
 * How often a KPI schedule repeats. None means it does not recur.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  public enum KpiScheduleRecurrenceType
  {
    None,
    Daily,
    Weekly,
    Monthly,
    Quarterly,
    Yearly
  }
}
