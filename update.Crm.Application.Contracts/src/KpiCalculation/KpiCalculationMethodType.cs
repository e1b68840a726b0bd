/*
 * KPI operations: four aggregates, then five arithmetic operations from Divide to Subtract.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  public enum KpiCalculationMethodType
  {
    Count,
    Average,
    Minimum,
    Maximum,

    Divide,
    Multiply,
    Sum,
    Add,
    Subtract,
  }
}
