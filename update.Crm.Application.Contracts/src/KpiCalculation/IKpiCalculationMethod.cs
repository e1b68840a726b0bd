/*
 * KPI calculation of one MethodType. Execute applies it to business objects under a definition and
 * returns a value with a code.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  using System.Collections.Generic;
  using BusinessObjects;
  using InfoAreaServices;

  public interface IKpiCalculationMethod
  {
    KpiCalculationMethodType MethodType { get; }

    IKpiCalculationResult Execute(IInfoAreaService infoAreaService, IBusinessObject definition, IReadOnlyCollection<IBusinessObject> businessObjects);
  }
}
