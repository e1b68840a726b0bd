/*
 * Implements a comparison leaf of a filter tree, made of a left value, an operator and a right
 * value. Prepare turns named field values into field ids from the info area's schema, or replaces
 * them with converted values when the name is an expression. It then evaluates string constants
 * that hold expressions. A date interval or list result becomes a new subtree that takes this
 * leaf's place through Filter.Replace and is prepared instead. A scalar result is written back
 * into the constant, and the leaf's own values are prepared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Expressions;
using update.Lib.Extensions;

namespace update.Crm.Filters
{
	/// <summary>
	/// An implicit comparison node.
	/// </summary>
	public sealed class FilterLeafNode : FilterNodeBase
	{
		/// <summary>
		/// Gets or sets the left value.
		/// </summary>
		/// <value>The left value.</value>
		[SuppressMessage("update.FxCop.NamingRules", "NC1002:MemberPropertyNaming", Justification = "The name 'LValue' is perfect in this scenario.")]
		public IFilterValue LValue { get; set; }

		/// <summary>
		/// Gets or sets the right value.
		/// </summary>
		/// <value>The right value.</value>
		[SuppressMessage("update.FxCop.NamingRules", "NC1002:MemberPropertyNaming", Justification = "The name 'RValue' is perfect in this scenario.")]
		public IFilterValue RValue { get; set; }

		/// <summary>
		/// Gets or sets the comparison between left and right value of this node.
		/// </summary>
		/// <value>The comparison operator.</value>
		public ComparisonOperator Operator { get; set; }

		/// <summary>
		/// Returns a string that represents this comparison.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			// LIKE is a word, so spaces keep it apart from its operands. Relational comparisons
			// whose right side contains "?" are wrapped in parentheses, for example "(a<?)"
			// instead of "a<?".
			string pattern = Operator == ComparisonOperator.Like ? "{0} {1} {2}" : "{0}{1}{2}";
			if (RValue != null && RValue.ToString().Contains("?"))
			{
				var operators = new List<ComparisonOperator> { ComparisonOperator.LessThan, ComparisonOperator.LessThanOrEqual, ComparisonOperator.GreaterThan, ComparisonOperator.GreaterThanOrEqual };
				if (operators.Contains(Operator))
					pattern = "(" + pattern + ")";
			}

			// String.Format renders a null LValue or RValue as an empty string, so a half-built
			// leaf still prints without throwing.
			return String.Format(
				CultureInfo.CurrentCulture,
				pattern,
				LValue,
				Filter.ToString(Operator),
				RValue);
		}

		/// <summary>
		/// Prepares this instance.
		/// </summary>
		public override void Prepare(IServiceLocator services, IFilterNodePrepareContext context)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}
			else if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			// Shared by both sides, so the schema is looked up at most once per Prepare call, and
			// only when a plain field name needs resolving.
			IInfoAreaSchema infoAreaSchema = null;
			String fieldname;
			NamedFieldFilterValue namedFieldFilter = LValue as NamedFieldFilterValue;
			if (namedFieldFilter != null)
			{
				// In this branch the whole LValue is swapped for the converted value; the named
				// value is not given a field id or marked prepared.
				if (Expression.IsExpression(namedFieldFilter.FieldName))
				{
					LValue = Expression.ConvertTo<IFilterValue>(services, namedFieldFilter.FieldName);
				}
				else
				{
					infoAreaSchema = services.Get<IDatabaseSchema>()[context.InfoAreaId];
					fieldname = namedFieldFilter.FieldName;
					namedFieldFilter.FieldId = infoAreaSchema.ToFieldId(fieldname);
					namedFieldFilter.IsPrepared = true;
				}
			}

			// The right side gets the same handling, reusing the schema if the left side already
			// fetched it.
			namedFieldFilter = RValue as NamedFieldFilterValue;
			if (namedFieldFilter != null)
			{
				if (Expression.IsExpression(namedFieldFilter.FieldName))
				{
					RValue = Expression.ConvertTo<IFilterValue>(services, namedFieldFilter.FieldName);
				}
				else
				{
					if (infoAreaSchema == null)
					{
						infoAreaSchema = services.Get<IDatabaseSchema>()[context.InfoAreaId];
					}

					fieldname = namedFieldFilter.FieldName;
					namedFieldFilter.FieldId = infoAreaSchema.ToFieldId(fieldname);
					namedFieldFilter.IsPrepared = true;
				}
			}

			// Runs after field names are handled, so expression evaluation sees the values as they
			// stand after that step.
			var newFilter = EvaluateExpressions(services, context);
			if (newFilter != null)
			{
				// Here this leaf's own values are not prepared; the node returned by
				// Filter.Replace is prepared in its place.
				Filter.Replace(this, newFilter).Prepare(services, context);
			}
			else
			{
				// No replacement, so each filter value is prepared with the per-value context that
				// ForAllFilterValues hands it.
				this.ForAllFilterValues(context, (valueContext, v) => v.Prepare(services, valueContext));
			}
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public override Object Clone()
		{
			FilterLeafNode clone = new FilterLeafNode();
			// The clone's Parent is never set by BuildClone, so it stays null and the clone can be
			// added to another FilterChildCollection without the owner check throwing.
			BuildClone(clone);
			return clone;
		}

		/// <summary>
		/// Builds the clone.
		/// </summary>
		/// <param name="clone">The clone.</param>
		protected override void BuildClone(FilterNodeBase clone)
		{
			base.BuildClone(clone);

			FilterLeafNode node = (FilterLeafNode)clone;
			// A null value stays null; a non-null one goes through its own Clone rather than being
			// assigned directly.
			node.LValue = LValue == null ? null : (IFilterValue)LValue.Clone();
			node.RValue = RValue == null ? null : (IFilterValue)RValue.Clone();
			node.Operator = Operator;
		}

		/// <summary>
		/// Evaluates any contained expression and replaces out filter.
		/// </summary>
		/// <param name="services">The services.</param>
		/// <param name="context">The context.</param>
		public IFilterNode EvaluateExpressions(IServiceLocator services, IFilterNodePrepareContext context)
		{
			IFilterNode cParse = null;
			IFilterNode fParse = null;

			ConstantFilterValue rConstantValue = RValue as ConstantFilterValue;
			if (rConstantValue != null)
			{
				cParse = EvaluateExpression(services, context, rConstantValue, Operator, LValue);
			}

			ConstantFilterValue lConstantValue = LValue as ConstantFilterValue;
			if (lConstantValue != null)
			{
				fParse = EvaluateExpression(services, context, lConstantValue, Operator, RValue);
			}

			IFilterNode newFilter = null;
			// When both sides produce a replacement, the two are joined with And; one replacement
			// is used alone; none gives null.
			if (cParse != null && fParse != null)
			{
				newFilter = Filter.And(cParse, fParse);
			}
			else if (cParse != null)
			{
				newFilter = cParse;
			}
			else if (fParse != null)
			{
				newFilter = fParse;
			}

			return newFilter;
		}

		/// <summary>
		/// Returns a replacement node, or null when there is nothing to replace: no string, no
		/// expression, no service, a null result, or a scalar written back into the constant.
		/// </summary>
		private static IFilterNode EvaluateExpression(IServiceLocator services, IFilterNodePrepareContext context, ConstantFilterValue constantValue, ComparisonOperator @operator, ICloneable otherValue)
		{
			FieldIdFilterValue fieldIdValue = otherValue as FieldIdFilterValue;

			// Stays -1 when the other side is not a FieldIdFilterValue, and is still passed to
			// FieldUid.From.
			Int32 fieldId = -1;
			if (fieldIdValue != null)
			{
				fieldId = fieldIdValue.FieldId;
			}

			String sValue = constantValue.Value as String;
			if (sValue == null)
			{
				return null;
			}

			ExpressionType type = Expressions.GetExpressionType(sValue);
			if (type == ExpressionType.None)
			{
				return null;
			}

			// TryGet is used, so without an expressions service the constant simply keeps its
			// text.
			IExpressionsService expressionsService = services.TryGet<IExpressionsService>();
			if (expressionsService == null)
			{
				return null;
			}

			FieldUid fieldUid = FieldUid.From(context.InfoAreaId, fieldId);
			Object value = expressionsService.EvaluateExpression(services, sValue, fieldUid, context.ExpressionEvaluationPolicy).Value;
			if (value == null)
			{
				return null;
			}

			// we resoled our expression to a DateTimeInterval
			DateTimeInterval dateTimeInterval = value as DateTimeInterval;
			if (dateTimeInterval != null)
			{
				return BuildDateTimeIntervalFilter(otherValue, constantValue, @operator, dateTimeInterval);
			}

			IList list = value as IList;
			if (list != null)
			{
				return BuildListFilter(otherValue, constantValue, @operator, list);
			}

			// A scalar result overwrites the constant in place; the leaf stays in the tree.
			constantValue.Value = value;
			return null;
		}

		/// <summary>
		/// Both comparisons use separate clones of the field so neither node shares a value
		/// instance with the other.
		/// </summary>
		private static IFilterNode BuildDateTimeIntervalFilter(ICloneable @field, ConstantFilterValue value, ComparisonOperator @operator, DateTimeInterval dateTimeInterval)
		{
			IFilterValue field1 = (IFilterValue)@field.Clone();
			IFilterValue field2 = (IFilterValue)@field.Clone();

			switch (@operator)
			{
				// Normal, BetweenInclusive, Between and Present all become field >= Start And
				// field <= End.
				case ComparisonOperator.BetweenInclusive:
				case ComparisonOperator.Normal:
					return Filter.And(Filter.Compare(field1, ComparisonOperator.GreaterThanOrEqual, Filter.Value(dateTimeInterval.Start)), Filter.Compare(field2, ComparisonOperator.LessThanOrEqual, Filter.Value(dateTimeInterval.End)));

				case ComparisonOperator.Between:
				case ComparisonOperator.Present:
					return Filter.And(Filter.Compare(field1, ComparisonOperator.GreaterThanOrEqual, Filter.Value(dateTimeInterval.Start)), Filter.Compare(field2, ComparisonOperator.LessThanOrEqual, Filter.Value(dateTimeInterval.End)));

				// For one interval from Start to End, x < Start means before it, x <= End means up
				// to its end, x > End means after it, and x >= Start means from its start on. For
				// any other operator the constant keeps its expression text.
				case ComparisonOperator.LessThan:
					value.Value = dateTimeInterval.Start;
					break;
				case ComparisonOperator.LessThanOrEqual:
					value.Value = dateTimeInterval.End;
					break;
				case ComparisonOperator.GreaterThan:
					value.Value = dateTimeInterval.End;
					break;
				case ComparisonOperator.GreaterThanOrEqual:
					value.Value = dateTimeInterval.Start;
					break;
			}

			return null;
		}

		private static IFilterNode BuildListFilter(ICloneable @field, ICloneable value, ComparisonOperator @operator, IEnumerable values)
		{
			IFilterNode result = null;

			// Normal and BetweenInclusive join the per-value comparisons with Or, every other
			// operator with And. With values 1 and 2 and Normal, the result is the comparison with
			// 1 Or the comparison with 2.
			BooleanOperator op = (@operator != ComparisonOperator.Normal && @operator != ComparisonOperator.BetweenInclusive) ? BooleanOperator.And : BooleanOperator.Or;
			foreach (Object val in values)
			{
				// Null entries are skipped; an empty or all-null list leaves result null, so no
				// replacement happens and the constant keeps its text.
				if (val != null)
				{
					result = Filter.Combine(op, result, Filter.Compare((IFilterValue)@field.Clone(), @operator, Filter.Value(val)));
				}
			}

			// Only when result is an operator node is it passed to Filter.Reduce.
			FilterOperatorNode operatorNode = result as FilterOperatorNode;
			if (operatorNode != null)
			{
				return Filter.Reduce(operatorNode);
			}

			return result;
		}
	}
}
