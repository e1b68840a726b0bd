/*
 * Outcome of a KPI calculation. Unknown is the default value, zero.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  public enum KpiCalculationResultCode
  {
    Unknown,
    Success,
    Failure
  }
}
