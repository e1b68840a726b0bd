/*
 * KPI value paired with a code that tells success, failure or unknown.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  public interface IKpiCalculationResult
  {
    KpiCalculationResultCode Code { get; set; }

    double Kpi { get; set; }
  }
}
