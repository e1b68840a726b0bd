/*
 * Comparison operators a KPI condition applies: six relational ones plus Between.
 */
namespace update.Crm.Contracts.KpiCalculation
{
  public enum KpiDefinitionConditionLogicalOperator
  {
    Equal,
    NotEqual,
    GreaterThan,
    LessThan,
    GreaterThanOrEqual,
    LessThanOrEqual,
    Between
  }
}
