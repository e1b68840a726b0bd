/*
 * Turns a template filter tree into a concrete filter by substituting "$par" parameters, deciding
 * constant comparisons outright, and dropping branches that are settled. Execute looks up the info
 * area schema and walks the tree through EvaluateNode, which dispatches on node type. Link nodes
 * combine their children's results by counting true and false outcomes, and negation swaps both
 * the value and the kept and negated node lists. Expression nodes are either decided by comparison
 * (Compare, CompareNumeric, RemoveInfoAreaIf) or have their values rewritten in place.
 * _infoAreaSchema is assigned by Execute, so evaluation only works inside an Execute call, and the
 * input nodes' FilterValues are overwritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;

namespace update.Mobile.Lib
{
    public static partial class FilterTools
    {
        private class TemplateFilterEvaluator
        {
            /// <summary>
            /// A value starting with this prefix references a parameter. The text after the prefix
            /// is the key looked up in Parameters, so "$parCompany" looks up "Company". Case
            /// handling follows whatever dictionary the caller supplied.
            /// </summary>
            private const string ParameterPrefix    = "$par";
            /// <summary>
            /// A filter value equal to this marker is itself dropped. From then on, EvaluateValues
            /// keeps only the first following value that evaluates to non-null.
            /// </summary>
            private const string OnlyFirstPlaceholder = "$onlyFirst";

            /// <summary>
            /// Outcome of evaluating a subtree. Value says whether the subtree is true, false or
            /// removes the whole filter. Nodes are the filter nodes to keep when it holds, and
            /// NotNodes are nodes gathered under a false result, which become Nodes again if the
            /// result is negated.
            /// </summary>
            private struct Result
            {
                public static readonly Result True = new Result{ Value = ResultValue.True };
                public static readonly Result False = new Result { Value = ResultValue.False };
                public static readonly Result RemoveAll = new Result { Value = ResultValue.RemoveAll };

                public ResultValue Value { get; set; }
                public IList<FilterNode> Nodes { get; set; }
                public IList<FilterNode> NotNodes { get; set; }

                public static bool operator ==(Result result1, Result result2)
                {
                    return result1.Equals(result2);
                }
                public static bool operator !=(Result result1, Result result2)
                {
                    return !result1.Equals(result2);
                }

                /// <summary>
                /// The node lists are compared with object.Equals, so lists match only when they
                /// are the same instance or both null. Result.True therefore equals any True result
                /// without lists, which is what EvaluateRemoveInfoAreaIf relies on.
                /// </summary>
                public bool Equals(Result other)
                {
                    return Value == other.Value && Equals(Nodes, other.Nodes) && Equals(NotNodes, other.NotNodes);
                }

                /// <summary>
                /// Swaps True and False but leaves RemoveAll unchanged, so removal survives any
                /// number of negations. Swapping the lists makes nodes gathered under a false child
                /// the kept nodes of its negation.
                /// </summary>
                public Result Not()
                {
                    return new Result
                           {
                               Value = (Value == ResultValue.True ? ResultValue.False : Value == ResultValue.False ? ResultValue.True : Value),
                               NotNodes = Nodes,
                               Nodes = NotNodes
                           };
                }

                public override bool Equals(object obj)
                {
                    if (ReferenceEquals(null, obj))
                    {
                        return false;
                    }
                    return obj is Result && Equals((Result) obj);
                }

                /// <summary>
                /// Mixes the same three members that Equals compares, using the list references'
                /// own hash codes, so equal results hash alike.
                /// </summary>
                public override int GetHashCode()
                {
                    unchecked
                    {
                        var hashCode = (int) Value;
                        hashCode = (hashCode*397) ^ (Nodes != null ? Nodes.GetHashCode() : 0);
                        hashCode = (hashCode*397) ^ (NotNodes != null ? NotNodes.GetHashCode() : 0);
                        return hashCode;
                    }
                }
            }
            /// <summary>
            /// Nulls sort before any value. Other operands are converted to decimal with the
            /// invariant culture, so "10" &gt; "9" here while the ordinal string comparer would put
            /// "10" first. A non-numeric string makes Convert.ToDecimal throw a FormatException.
            /// </summary>
            private class NumericComparer : IComparer
            {
                public int Compare(object x, object y)
                {
                    if (x == null && y == null)
                    {
                        return 0;
                    }
                    if (x == null)
                    {
                        return -1;
                    }
                    if (y == null)
                    {
                        return 1;
                    }
                    var x1 = Convert.ToDecimal(x, NumberFormatInfo.InvariantInfo);
                    var y1 = Convert.ToDecimal(y, NumberFormatInfo.InvariantInfo);
                    return x1.CompareTo(y1);
                }
            }
            private enum ResultValue
            {
                False = 0,
                True = 1,
                /// <summary>
                /// Cast to int in GetHashCode, so the three members give distinct starting hashes.
                /// </summary>
                RemoveAll = -1
            }

            private readonly IServiceLocator _services;
            private readonly IDatabaseSchema _schema;
            /// <summary>
            /// Assigned at the start of each Execute from InfoAreaId. EvaluateValues reads it to
            /// find the field schema of each expression node.
            /// </summary>
            private IInfoAreaSchema _infoAreaSchema;

            public TemplateFilterEvaluator(IServiceLocator services)
            {
                _services = services;
                _schema = services.Get<IDatabaseSchema>();
            }

            public string InfoAreaId { get; set; }
            public IDictionary<string, ParameterValue> Parameters { get; set; }

            /// <summary>
            /// Returns null when the tree evaluates to False or RemoveAll, or to a result without
            /// Nodes, such as a tree that consists only of a Compare. Otherwise every surviving
            /// node is placed under one OR link. For example, AND(Compare true, field expression)
            /// yields Nodes = [expression] and so an OR link with that single child, which is then
            /// passed through Deflate.
            /// </summary>
            public FilterNode Execute(FilterNode node)
            {
                _infoAreaSchema = _schema[InfoAreaId];
                Result result = EvaluateNode(node);
                if (result.Value == ResultValue.RemoveAll || result.Value == ResultValue.False)
                {
                    return null;
                }
                if (result.Nodes == null)
                {
                    return null;
                }
                node = new FilterLinkNode
                       {
                           LinkOperator = "OR",
                           Children = result.Nodes.ToArrayOrNull()
                       };
                return node.Deflate();
            }

            private Result EvaluateNode(FilterNode node)
            {
                var expressionNode = node as FilterExpressionNode;
                if (expressionNode != null)
                {
                    return EvaluateExpressionNode(expressionNode);
                }

                var linkNode = node as FilterLinkNode;
                if (linkNode != null)
                {
                    return EvaluateLinkNode(linkNode);
                }

                var negationNode = node as FilterNegationNode;
                if (negationNode != null)
                {
                    return EvaluateNegationNode(negationNode);
                }

                // Nodes of any other type are passed through unchanged inside Nodes.
                return new Result {Nodes = new[] {node}};
            }

            /// <summary>
            /// A link without children counts as true with no nodes. A RemoveAll from any child
            /// ends the loop at once and is returned as is. An "AND" link is false if any child is
            /// false, and any other operator is treated as OR and is false only when some child is
            /// false and none is true. E.g. OR(false Compare, field expression) gives True with
            /// [expression], while AND of the same pair gives False, and Execute then returns null.
            /// </summary>
            private Result EvaluateLinkNode(FilterLinkNode node)
            {
                if (node.Children == null)
                {
                    return Result.True;
                }

                // The match is exact and case-sensitive, so "and" is evaluated with OR semantics.
                bool andResult = node.LinkOperator == "AND";

                var trueCount = 0;
                var falseCount = 0;
                var childNodes = new List<FilterNode>();
                foreach (FilterNode childNode in node.Children)
                {
                    Result result = EvaluateNode(childNode);
                    // Only each child's Nodes are gathered. A child that came back False from this
                    // method holds its nodes in NotNodes and adds nothing here.
                    if (result.Nodes != null)
                    {
                        childNodes.AddRange(result.Nodes);
                    }
                    switch (result.Value)
                    {
                        case ResultValue.False:
                            falseCount++;
                            break;
                        case ResultValue.True:
                            trueCount++;
                            break;
                        case ResultValue.RemoveAll:
                            return result;
                    }
                }

                if (falseCount > 0 && andResult || falseCount > 0 && trueCount == 0 && !andResult)
                {
                    return new Result {Value = ResultValue.False, NotNodes = childNodes};
                }

                return new Result {Value = ResultValue.True, Nodes = childNodes};
            }

            /// <summary>
            /// Comparison functions are decided here and contribute no node. Any other function
            /// keeps its node, after its values have been resolved in place.
            /// </summary>
            private Result EvaluateExpressionNode(FilterExpressionNode node)
            {
                switch (node.FunctionName)
                {
                    case "Compare":
                    case "CompareNumeric":
                        return EvaluateCompare(node);
                    case "RemoveInfoAreaIf":
                        return EvaluateRemoveInfoAreaIf(node);
                }
                EvaluateValues(node);
                return new Result {Value = ResultValue.True, Nodes = new[] {node}};
            }

            private Result EvaluateNegationNode(FilterNegationNode node)
            {
                // A negation with nothing to negate counts as true and keeps no nodes.
                if (node.ChildFilter == null)
                {
                    return Result.True;
                }
                return EvaluateNode(node.ChildFilter).Not();
            }

            /// <summary>
            /// Checks the values as a chain, comparing each one against the previous value with the
            /// node's operator. Every adjacent pair must hold. E.g. with CompareNumeric, operator
            /// "&lt;" and values "1", "$parX" where X is 5, 1 &lt; 5 gives True. With fewer than
            /// two values nothing is compared and the result is True.
            /// </summary>
            private Result EvaluateCompare(FilterExpressionNode node)
            {
                string functionName = node.FunctionName;
                string comparisonOperator = node.ComparisonOperator;
                IComparer comparer;
                if (functionName.StartsWith("CompareNumeric", StringComparison.OrdinalIgnoreCase))
                {
                    comparer = new NumericComparer();
                }
                else
                {
                    comparer = StringComparer.OrdinalIgnoreCase; 
                }

                object leftValue = null;
                var firstValue = true;
                foreach (FilterValue filterValue in node.FilterValues)
                {
                    string rightValue = filterValue.Value;
                    if (IsParameter(rightValue))
                    {
                        // Only parameter references are substituted. Other values are compared as
                        // literal text, without expression or colon handling.
                        rightValue = ToComparisonValue(GetParameter(rightValue));
                    }

                    if (firstValue)
                    {
                        firstValue = false;
                    }
                    else if (!Compare(comparisonOperator, leftValue, rightValue, comparer))
                    {
                        return Result.False;
                    }

                    // The resolved value becomes the left operand for the next pair.
                    leftValue = rightValue;
                }
                return Result.True;
            }

            /// <summary>
            /// When the comparison holds, RemoveAll propagates through every enclosing link and
            /// makes Execute return null. Otherwise it returns True with no nodes, so it adds no
            /// condition to the filter.
            /// </summary>
            private Result EvaluateRemoveInfoAreaIf(FilterExpressionNode node)
            {
                if (EvaluateCompare(node).Equals(Result.True))
                {
                    return Result.RemoveAll;
                }
                return Result.True;
            }

            private void EvaluateValues(FilterExpressionNode node)
            {
                if (node.FilterValues == null)
                {
                    return;
                }

                // A negative FieldId means there is no field schema, and null is passed on to the
                // value conversions.
                IFieldSchema fieldSchema = node.FieldId < 0 ? null : _infoAreaSchema[node.FieldId];
                bool onlyFirst = false;
                var values = new List<FilterValue>();
                // Without the marker, every value is kept even when it resolves to null, and
                // values before the marker are always kept. E.g. ["$onlyFirst", "$parA", "$parB"]
                // with A resolving to null and B to "x" leaves ["x"].
                foreach (FilterValue filterValue in node.FilterValues)
                {
                    if (OnlyFirstPlaceholder.Equals(filterValue.Value))
                    {
                        onlyFirst = true;
                        continue;
                    }

                    filterValue.Value =  EvaluateValue(filterValue, fieldSchema);

                    if (onlyFirst && filterValue.Value == null)
                    {
                        continue;
                    }

                    values.Add(filterValue);

                    if (onlyFirst)
                    {
                        break;
                    }
                }
                node.FilterValues = values.ToArray();
            }

            /// <summary>
            /// The first colon splits the text into a value part and a date/time expression part.
            /// E.g. "$parStart:fdMonth" resolves "$parStart" and then applies "fdMonth". Text after
            /// a colon is therefore always treated as a date/time expression.
            /// </summary>
            private string EvaluateValue(FilterValue filterValue, IFieldSchema fieldSchema)
            {
                string value = filterValue.Value;
                string expression = null;
                if (value != null)
                {
                    int exprIndex = value.IndexOf(":", StringComparison.Ordinal);
                    if (exprIndex >= 0)
                    {
                        expression = value.Substring(exprIndex+1);
                        value = value.Substring(0, exprIndex);
                    }
                }

                string evaluatedValue = IsParameter(value) ? ToValue(GetParameter(value)) : value;
                // When the resolved text is itself an expression, it is evaluated through
                // IExpressionsService with SkipDynamics. The result is then formatted as a filter
                // string for this node's field.
                if (Expressions.GetExpressionType(evaluatedValue) != ExpressionType.None)
                {
                    IExpressionEvaluationResult expressionEvaluation = _services.Get<IExpressionsService>()
                                                                                .EvaluateExpression(_services, evaluatedValue, ExpressionEvaluationPolicies.SkipDynamics);
                    evaluatedValue = Crm.Filters.FilterTools.ValueToFilterString(_services, expressionEvaluation.Value, fieldSchema);
                }
                if (!string.IsNullOrEmpty(expression))
                {
                    evaluatedValue = EvaluateExpression(fieldSchema, evaluatedValue, expression);
                }
                return evaluatedValue;
            }

            /// <summary>
            /// Null parameters and null values both give null. A value without a valid source field
            /// is used as ToString, and otherwise it is formatted for its source field's schema.
            /// </summary>
            private string ToValue(ParameterValue placeholderValue)
            {
                if (placeholderValue == null)
                {
                    return null;
                }
                object value = placeholderValue.Value;
                if (value == null)
                {
                    return null;
                }
                if (!placeholderValue.Field.IsValid)
                {
                    return value.ToString();
                }
                IFieldSchema fieldSchema = _schema.Get(placeholderValue.Field);
                return Crm.Filters.FilterTools.ValueToFilterString(_services, value, fieldSchema);
            }

            private string ToComparisonValue(ParameterValue placeholderValue)
            {
                if (placeholderValue == null)
                {
                    return null;
                }
                object value = placeholderValue.Value;
                if (value == null)
                {
                    return null;
                }
                if (!placeholderValue.Field.IsValid)
                {
                    return value.ToString();
                }
                IFieldSchema fieldSchema = _schema.Get(placeholderValue.Field);
                // Unlike ToValue, catalog fields skip the filter-string conversion and compare by
                // ToString.
                if (fieldSchema.IsCatalog())
                {
                    return value.ToString();
                }
                return Crm.Filters.FilterTools.ValueToFilterString(_services, value, fieldSchema);
            }

            private string EvaluateExpression(IFieldSchema fieldSchema, string value, string expression)
            {
                if (String.IsNullOrEmpty(expression))
                {
                    return value;
                }
                // Uses the default StartsWith, so only expressions beginning exactly with "Hour"
                // or "Time" take the time path. Anything else is parsed as a date.
                if (expression.StartsWith("Hour") || expression.StartsWith("Time"))
                {
                    return EvaluateTimeExpression(fieldSchema, value, expression);
                }
                return EvaluateDateExpression(fieldSchema, value, expression);
            }

            private string EvaluateTimeExpression(IFieldSchema fieldSchema, string value, string expression)
            {
                // The filter string is parsed back to a value and cast, so it must convert to a
                // TimeSpan for this field. Only "Time" (left as is) or "Hour" (GetHourSpan) can
                // reach this method, and the text after the prefix goes to
                // EvaluateTimeCalculations.
                var val = (TimeSpan) Crm.Filters.FilterTools.FilterStringToValue(_services, value, fieldSchema);
                Tuple<string, Func<TimeSpan, TimeSpan>> expressionAndConverter = TryPrefix<TimeSpan>(expression, ts => ts, new[] {"Time"}) ??
                                                                                 TryPrefix<TimeSpan>(expression, TimeSpanExtensions.GetHourSpan, new[] {"Hour"}) ??
                                                                                 new Tuple<string, Func<TimeSpan, TimeSpan>>(expression, ts => ts);
                return Evaluate<TimeSpan>(Expressions.EvaluateTimeCalculations, expressionAndConverter.Item1, expressionAndConverter.Item2(val), fieldSchema);
            }

            private string EvaluateDateExpression(IFieldSchema fieldSchema, string value, string expression)
            {
                var val = (DateTime) Crm.Filters.FilterTools.FilterStringToValue(_services, value, fieldSchema);
                // Prefixes are tried in order and the first match wins. "Day" and "Date" keep the
                // date, the "fd" prefixes move it to the start of its period, and "YYYY" also
                // gives the year start. With no matching prefix, the whole expression is applied
                // to the unchanged date. E.g. "fdWeek" passes GetWeekStart(val) and an empty
                // remainder.
                Tuple<string, Func<DateTime, DateTime>> expressionAndConverter = TryPrefix<DateTime>(expression, dt => dt, new[] {"Day", "Date"}) ??
                                                                                 TryPrefix<DateTime>(expression, DateTimeExtensions.GetMonthStart, new[] {"fdMonth"}) ??
                                                                                 TryPrefix<DateTime>(expression, DateTimeExtensions.GetQuarterStart, new[] {"fdQuarter"}) ??
                                                                                 TryPrefix<DateTime>(expression, DateTimeExtensions.GetWeekStart, new[] {"fdWeek"}) ??
                                                                                 TryPrefix<DateTime>(expression, DateTimeExtensions.GetYearStart, new[] {"fdYear", "YYYY"}) ??
                                                                                 new Tuple<string, Func<DateTime, DateTime>>(expression, dt => dt);
                return Evaluate<DateTime>(Expressions.EvaluateDateCalculations, expressionAndConverter.Item1, expressionAndConverter.Item2(val), fieldSchema);
            }

            /// <summary>
            /// Returns the expression with the matched prefix removed, together with its converter.
            /// Null means no prefix matched, which lets the ?? chain fall through to the next
            /// candidate.
            /// </summary>
            private static Tuple<string, Func<T, T>> TryPrefix<T>(string expression, Func<T, T> converter, params string[] prefixes)
            {
                foreach (string prefix in prefixes)
                {
                    if (expression.StartsWith(prefix))
                    {
                        return new Tuple<string, Func<T, T>>(expression.Substring(prefix.Length), converter);
                    }
                }
                return null;
            }

            private string Evaluate<T>(Action<string, IList<T>> evaluator, string expression, T value, IFieldSchema fieldSchema)
            {
                // The one-element array lets the evaluator replace the value in place, and list[0]
                // is then read back and formatted for the field.
                var list = new[] {value};
                evaluator(expression, list);
                return Crm.Filters.FilterTools.ValueToFilterString(_services, list[0], fieldSchema);
            }

            private ParameterValue GetParameter(string name)
            {
                if (Parameters == null)
                {
                    return null;
                }
                // Expects a name that already passed IsParameter. Null Parameters, like a missing
                // key, lead to a null value downstream.
                name = name.Substring(ParameterPrefix.Length);
                return Parameters.GetOrDefault(name);
            }

            private static bool IsParameter(string name)
            {
                return !String.IsNullOrEmpty(name) && name.StartsWith(ParameterPrefix);
            }

            /// <summary>
            /// Each operator tests the sign of comparer.Compare(left, right). An unknown or null
            /// operator returns true, so that pair never makes the chain false.
            /// </summary>
            private static bool Compare(string comparisonOperator, object leftValue,  object rightValue, IComparer comparer)
            {
                switch (comparisonOperator)
                {
                    case ">=" :
                        return comparer.Compare(leftValue, rightValue) >= 0;
                    case ">" :
                        return comparer.Compare(leftValue, rightValue) > 0;
                    case "<=":
                        return comparer.Compare(leftValue, rightValue) <= 0;
                    case "<":
                        return comparer.Compare(leftValue, rightValue) < 0;
                    case "=":
                        return comparer.Compare(leftValue, rightValue) == 0;
                    case "<>":
                        return comparer.Compare(leftValue, rightValue) != 0;
                    default:
                        return true;
                }
            }
        }
    }
}
