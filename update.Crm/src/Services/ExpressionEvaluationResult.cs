using update.Crm.Contracts;
using update.Crm.Contracts.Services;

namespace update.Crm.Services
{
  /// <summary>
  /// Used to return the result from a expression interpreter method
  /// </summary>
  public class ExpressionEvaluationResult : IExpressionEvaluationResult
  {
    /// <summary>
    /// A result counts as finished unless the interpreter clears Finished.
    /// </summary>
    public ExpressionEvaluationResult()
    {
      Finished = true;
    }

    public object Value { get; set; }

    public FieldUid Field { get; set; }

    public string DisplayValue { get; set; }

    public string Description { get; set; }

    public bool Finished { get; set; }
  }
}
