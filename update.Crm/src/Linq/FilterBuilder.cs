/*
 * Translates a LINQ predicate over a business object into the CRM filter tree. The lambda's
 * parameter is kept as Source so that member accesses on it can be told apart from captured
 * values. Build walks the body, turning AndAlso and OrElse into And and Or nodes and each
 * comparison into a Compare node. BuildValue resolves the two sides of each comparison to either a
 * field reference or a constant. Any expression shape not handled ends in NotSupportedException or
 * InvalidOperationException.
 */
#region

using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Filters;
using update.Lib.Linq;
using ExpressionType = System.Linq.Expressions.ExpressionType;

#endregion

namespace update.Crm.Linq
{
  public class FilterBuilder
  {
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
      Justification = "We really want a type-safe expression here.")]
    public static IFilterNode Create<T>(Expression<Func<T, bool>> predicate)
      where T : Contracts.BusinessObjects.IBusinessObject
    {
      // Example: for x => x.Name == "A" && x.Created.Year > 2000 the body is an AndAlso. The
      // result is And(Compare(Field(Name), Equal, Value("A")), Compare(Field(Created, DateYear),
      // GreaterThan, Value(2000))), using attribute field names where present.
      ParameterExpression source = predicate.Parameters[0];

      var builder = new FilterBuilder {Source = source};

      return builder.Build(predicate.Body);
    }

    /// <summary>
    /// Variant for callers that hold only an untyped LambdaExpression; unlike the generic overload,
    /// it rejects a null predicate explicitly.
    /// </summary>
    public static IFilterNode Create(LambdaExpression predicate)
    {
      if (predicate == null)
      {
        throw new ArgumentNullException("predicate");
      }

      ParameterExpression source = predicate.Parameters[0];

      var builder = new FilterBuilder {Source = source};

      return builder.Build(predicate.Body);
    }

    private static string GetFieldName(MemberInfo member)
    {
      string fieldName = member.Name;
      // The first BusinessObjectFieldAttribute declared directly on the member, with inherited
      // ones ignored, overrides the member name as the filter field name.
      object[] attributes = member.GetCustomAttributes(typeof(Crm.BusinessObjects.BusinessObjectFieldAttribute), false);

      if (attributes.Length >= 1)
      {
        var fieldAttribute = (Crm.BusinessObjects.BusinessObjectFieldAttribute) attributes[0];
        fieldName = fieldAttribute.FieldName;
      }

      return fieldName;
    }

    private static Contracts.Filters.ComparisonOperator ToComparisonOperator(ExpressionType expressionType)
    {
      switch (expressionType)
      {
        case ExpressionType.LessThan:
          return Contracts.Filters.ComparisonOperator.LessThan;
        case ExpressionType.LessThanOrEqual:
          return Contracts.Filters.ComparisonOperator.LessThanOrEqual;
        case ExpressionType.GreaterThan:
          return Contracts.Filters.ComparisonOperator.GreaterThan;
        case ExpressionType.GreaterThanOrEqual:
          return Contracts.Filters.ComparisonOperator.GreaterThanOrEqual;
        case ExpressionType.Equal:
          return Contracts.Filters.ComparisonOperator.Equal;
        case ExpressionType.NotEqual:
          return Contracts.Filters.ComparisonOperator.NotEquals;
      }

      // Any other node type, such as Add or Multiply, is rejected here.
      throw new ArgumentException("not a comparison operator", "expressionType");
    }

    public Expression Source { get; set; }

    /// <summary>
    /// The top level of a predicate has to be binary, so a bare boolean member such as x =&gt;
    /// x.Active, or a method call, is not accepted. Because the local is typed BinaryExpression,
    /// the call below binds to the BinaryExpression overload.
    /// </summary>
    public virtual IFilterNode Build(Expression expression)
    {
      var binaryExpression = expression as BinaryExpression;

      if (binaryExpression != null)
      {
        return Build(binaryExpression);
      }

      string msg = String.Format(CultureInfo.InvariantCulture, "Unsupported expression type '{0}'",
                                 expression.NodeType);

      throw new NotSupportedException(msg);
    }

    protected virtual IFilterNode Build(BinaryExpression expression)
    {
      switch (expression.NodeType)
      {
        case ExpressionType.AndAlso:
        case ExpressionType.OrElse:
          return BuildCombination(expression);

        case ExpressionType.Equal:
        case ExpressionType.NotEqual:
        case ExpressionType.LessThan:
        case ExpressionType.GreaterThan:
        case ExpressionType.LessThanOrEqual:
        case ExpressionType.GreaterThanOrEqual:
          return BuildComparison(expression);
      }

      string msg = String.Format(CultureInfo.InvariantCulture, "Unsupported expression type '{0}' in binary expression.", expression.NodeType);

      throw new NotSupportedException(msg);
    }

    protected virtual IFilterNode BuildCombination(BinaryExpression expression)
    {
      // Both sides go back through Build(Expression), so nested combinations and comparisons at
      // any depth are handled recursively, left side first.
      IFilterNode left = Build(expression.Left);
      IFilterNode right = Build(expression.Right);

      if (expression.NodeType == ExpressionType.AndAlso)
      {
        return Filter.And(left, right);
      }

      return Filter.Or(left, right);
    }

    protected virtual IFilterNode BuildComparison(BinaryExpression expression)
    {
      Contracts.Filters.ComparisonOperator cop = ToComparisonOperator(expression.NodeType);
      // Neither side is required to be the field: a constant on the left, as in 5 < x.Count, is
      // kept in that position with the operator unchanged.
      IFilterValue left = BuildValue(expression.Left);
      IFilterValue right = BuildValue(expression.Right);

      return Filter.Compare(left, cop, right);
    }

    protected virtual IFilterValue BuildValue(Expression expression)
    {
      switch (expression.NodeType)
      {
        case ExpressionType.Constant:
          {
            var constant = (ConstantExpression) expression;

            return Filter.Value(constant.Value);
          }
        case ExpressionType.MemberAccess:
          {
            var memberExpression = (MemberExpression) expression;

            // A null target expression means a static field or property. A constant target is the
            // object through which a captured local is reached, and the member's value is read
            // from it by reflection when the filter is built.
            if (memberExpression.Expression == null || memberExpression.Expression.NodeType == ExpressionType.Constant)
            {
              //Member expression to constant (some local variable/field
              //known to value at compile-time).
              object target = memberExpression.Expression == null ? null : ((ConstantExpression) memberExpression.Expression).Value;
              object value;

              if (memberExpression.Member is FieldInfo)
              {
                var fieldMember = (FieldInfo) memberExpression.Member;
                value = fieldMember.GetValue(target);
              }
              else if (memberExpression.Member is PropertyInfo)
              {
                var propertyMember = (PropertyInfo) memberExpression.Member;
                value = propertyMember.GetValue(target, null);
              }
              else
              {
                throw new InvalidOperationException("Only properties/fields can be accessed.");
              }

              return Filter.Value(value);
            }

            if (memberExpression.Expression.NodeType == ExpressionType.MemberAccess)
            {
              var baseExpression = (MemberExpression) memberExpression.Expression;

              // A Year, Month or Day access on a DateTime member of the source becomes a field
              // reference with a date function rather than a value; any other DateTime member
              // throws.
              if (baseExpression.Expression == Source && baseExpression.Type == typeof(DateTime))
              {
                FilterValueFunction function;

                switch (memberExpression.Member.Name)
                {
                  case "Year":
                    function = FilterValueFunction.DateYear;
                    break;
                  case "Month":
                    function = FilterValueFunction.DateMonth;
                    break;
                  case "Day":
                    function = FilterValueFunction.DateDay;
                    break;
                  default:
                    string message = String.Format(CultureInfo.InvariantCulture, "DateTime member '{0}' is not supported in filters.", memberExpression.Member.Name);
                    throw new NotSupportedException(message);
                }

                return Filter.Field(GetFieldName(baseExpression.Member), function);
              }

              // One level of nesting on a constant, such as a captured object's member, yields the
              // nested member's value.
              if (baseExpression.Expression.NodeType == ExpressionType.Constant)
              {
                return Filter.Value(Expression.Lambda(memberExpression).Compile().DynamicInvoke());
              }
            }

            // Remaining member accesses must be taken directly on the source parameter. A deeper
            // chain such as x.Address.City reaches this point and throws.
            if (memberExpression.Expression != Source)
            {
              throw new InvalidOperationException("Value must be constant or field reference.");
            }

            return Filter.Field(GetFieldName(memberExpression.Member));
          }

        case ExpressionType.Call:
          {
            var methodCall = (MethodCallExpression) expression;

            // The first argument of Get or GetObject is compiled and run on its own, so it may be
            // a constant or captured value but must not depend on the source. A string or int
            // result is handed to Filter.Field; any other type falls through to the exception.
            if (methodCall.Method.Name == "Get" || methodCall.Method.Name == "GetObject")
            {
              var name = methodCall.Arguments[0].Unquote();
              object value = Expression.Lambda(name).Compile().DynamicInvoke();

              if (value is string)
              {
                return Filter.Field((string) value);
              }

              if (value is int)
              {
                return Filter.Field((int) value);
              }
            }

            throw new InvalidOperationException("Failed to build filter expression! Unsupported method call! Only 'Get' and 'GetObject' are supported.");
          }

        case ExpressionType.Not:
        case ExpressionType.Negate:
        case ExpressionType.NegateChecked:
          {
            // The whole unary expression is compiled and evaluated as a constant, so its operand
            // has to be computable without the source parameter.
            return Filter.Value(Expression.Lambda(expression).Compile().DynamicInvoke());
          }
        case ExpressionType.Quote:
        case ExpressionType.Convert:
        case ExpressionType.TypeAs:
        case ExpressionType.ArrayLength:
        case ExpressionType.ConvertChecked:
          {
            var unaryExpression = (UnaryExpression) expression;

            // Conversions are passed through to their operand, so the filter
            // loses them; a Convert from enum or nullable compares on the raw operand.
            return BuildValue(unaryExpression.Operand);
          }
        case ExpressionType.Invoke:
          {
            var invoke = (InvocationExpression) expression;

            // Only the invoked expression is followed; the invocation's arguments are not
            // examined.
            return BuildValue(invoke.Expression);
          }
        case ExpressionType.Lambda:
          {
            var lambda = (LambdaExpression) expression;
            return BuildValue(lambda.Body);
          }
      }

      string msg = String.Format(CultureInfo.InvariantCulture, "Unsupported expression type '{0}', expected field reference or constant.", expression.NodeType);

      throw new NotSupportedException(msg);
    }
  }
}
