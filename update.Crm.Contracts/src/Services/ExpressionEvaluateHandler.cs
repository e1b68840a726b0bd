using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// This delegate represents an expression evaluation handler.
    /// </summary>
    public delegate IExpressionEvaluationResult ExpressionEvaluateHandler(
        IServiceLocator services, FieldUid field, string expression);
}
