/*
 * Unknown, String, Normal and Constant all alias None (0); FunctionCall aliases
 * RegisteredExpression (1).
 */
using update.Lib.Contracts.Parse;

namespace update.Crm.Filters
{
    public enum ExpressionType
    {
        None,
        Unknown = None,
        String = None,
        Normal = None,
        Constant = None,
        RegisteredExpression,
        FunctionCall = RegisteredExpression,
        UserDefinedParameter,
        DateExpression,
        VariableValue,
    }
}
