using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace update.Lib.Linq
{
    /// <summary>
    /// Helpers for LINQ expression trees: strip quotes and evaluate the parts that do not depend on a
    /// lambda parameter.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Returns the operand of a quoted expression (a lambda passed to a query operator), or the
        /// expression itself.
        /// </summary>
        public static Expression Unquote(this Expression expression)
        {
            while (expression != null && expression.NodeType == ExpressionType.Quote)
            {
                expression = ((UnaryExpression)expression).Operand;
            }
            return expression;
        }

        /// <summary>
        /// Replaces every subtree that uses no lambda parameter and no queryable constant by a constant
        /// holding its value, so captured variables and member accesses on them become plain constants.
        /// </summary>
        public static Expression PartialEvaluate(this Expression expression)
        {
            var candidates = new CandidateFinder().Find(expression);
            return new SubtreeEvaluator(candidates).Visit(expression);
        }

        private sealed class SubtreeEvaluator : ExpressionVisitor
        {
            private readonly HashSet<Expression> _candidates;

            public SubtreeEvaluator(HashSet<Expression> candidates)
            {
                _candidates = candidates;
            }

            public override Expression Visit(Expression node)
            {
                if (node == null)
                {
                    return null;
                }
                if (_candidates.Contains(node))
                {
                    if (node.NodeType == ExpressionType.Constant)
                    {
                        return node;
                    }
                    var value = Expression.Lambda(node).Compile().DynamicInvoke(null);
                    return Expression.Constant(value, node.Type);
                }
                return base.Visit(node);
            }
        }

        /// <summary>
        /// Collects the largest subtrees that contain no parameter, no quoted lambda and no queryable
        /// constant (a query operator over the query's source is left to the query provider).
        /// </summary>
        private sealed class CandidateFinder : ExpressionVisitor
        {
            private readonly HashSet<Expression> _candidates = new HashSet<Expression>();
            private bool _cannotBeEvaluated;

            public HashSet<Expression> Find(Expression expression)
            {
                Visit(expression);
                return _candidates;
            }

            public override Expression Visit(Expression node)
            {
                if (node == null)
                {
                    return null;
                }
                bool saved = _cannotBeEvaluated;
                _cannotBeEvaluated = false;
                base.Visit(node);
                if (!_cannotBeEvaluated)
                {
                    if (node.NodeType == ExpressionType.Parameter || node.NodeType == ExpressionType.Lambda || node.NodeType == ExpressionType.Quote
                        || (node as ConstantExpression)?.Value is System.Linq.IQueryable)
                    {
                        _cannotBeEvaluated = true;
                    }
                    else
                    {
                        _candidates.Add(node);
                    }
                }
                _cannotBeEvaluated |= saved;
                return node;
            }
        }
    }
}
