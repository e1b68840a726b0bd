/*
 * Time spans a KPI is calculated per, from one hour to one year.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  public enum KpiCalculationPeriod
  {
    PerHour,
    PerDay,
    PerWeek,
    PerMonth,
    PerQuarter,
    PerYear
  }
}
