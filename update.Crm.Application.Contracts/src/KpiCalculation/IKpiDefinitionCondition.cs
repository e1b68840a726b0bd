/*
 * Compares an info area field with Value, or with Value and Value2, using the chosen operator.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  public interface IKpiDefinitionCondition
  {
    string InfoAreaId { get; set; }
    int FieldId { get; set; }
    KpiDefinitionConditionLogicalOperator Operator { get; set; }
    string Value { get; set; }
    string Value2 { get; set; }
  }
}
