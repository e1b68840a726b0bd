/*
 * Criteria for finding KPI definitions by name, info area, period, creator and next-run time
 * window.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  using System;

  public interface IKpiDefinitionFilter
  {
    string Name { get; set; }
    string InfoareaId { get; set; }
    KpiCalculationPeriod? Period { get; set; }
    DateTime? NextRunFrom { get; set; }
    DateTime? NextRunTo { get; set; }
    string Creator { get; set; }
  }
}
