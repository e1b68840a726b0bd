/*
 * Builds, combines, walks and edits filter trees whose leaves compare two filter values and whose
 * inner nodes join children with AND or OR. The leaf factories wrap raw field ids, field names and
 * constants with Field and Value and then hand them to Compare. And, Or and Combine gather nodes
 * into FilterOperatorNode children lists. Nodes and its companions walk a tree depth first from
 * the root down. Remove, Replace and Reduce change a tree in place through Parent links and
 * Children lists and return the resulting root. Whole filter strings go to FilterParser and
 * predicate expressions go to FilterBuilder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.Linq;
using update.Lib;
using update.Lib.Contracts.Annotations;
using System.Globalization;

namespace update.Crm.Filters
{
	public static class Filter
	{
		/// <summary>
		/// Shorthand for Compare with the field id wrapped by Field; the value is passed on
		/// unchanged.
		/// </summary>
		public static FilterLeafNode Create(int fieldId, ComparisonOperator op, IFilterValue value)
		{
			return Compare(Field(fieldId), op, value);
		}

		public static FilterLeafNode Create(IFilterValue leftValue, ComparisonOperator op, IFilterValue rightValue)
		{
			return Compare(leftValue, op, rightValue);
		}

		/// <summary>
		/// The lambda is translated by FilterBuilder, so the result can be a leaf or an operator
		/// tree, not only a FilterLeafNode.
		/// </summary>
		public static IFilterNode Create<T>(Expression<Func<T, bool>> predicate) where T : IBusinessObject
		{
			return FilterBuilder.Create<T>(predicate);
		}

		public static FilterLeafNode Equals(IFilterValue leftValue, IFilterValue rightValue)
		{
			return Compare(leftValue, ComparisonOperator.Equal, rightValue);
		}

		/// <summary>
		/// Overloads that take object or string on the right wrap it with Value, so it is compared
		/// as a constant and never read as a field reference.
		/// </summary>
		public static FilterLeafNode Equals(IFilterValue leftValue, object rightValue)
		{
			return Compare(leftValue, ComparisonOperator.Equal, Value(rightValue));
		}

		public static FilterLeafNode Equals(int fieldId, IFilterValue value)
		{
			return Compare(Field(fieldId), ComparisonOperator.Equal, value);
		}

		public static FilterLeafNode Equals(int fieldId, object value)
		{
			return Compare(Field(fieldId), ComparisonOperator.Equal, Value(value));
		}

		public static FilterLeafNode Equals(string fieldName, object value)
		{
			return Compare(Field(fieldName), ComparisonOperator.Equal, Value(value));
		}

		public static FilterLeafNode NotEquals(int fieldId, IFilterValue value)
		{
			return Compare(Field(fieldId), ComparisonOperator.NotEqual, value);
		}

		public static FilterLeafNode NotEquals(int fieldId, string value)
		{
			return Compare(Field(fieldId), ComparisonOperator.NotEqual, Value(value));
		}

		public static FilterLeafNode NotEquals(string fieldName, string value)
		{
			return Compare(Field(fieldName), ComparisonOperator.NotEqual, Value(value));
		}

		public static FilterLeafNode NotEquals(int fieldId, object value)
		{
			return Compare(Field(fieldId), ComparisonOperator.NotEqual, Value(value));
		}

		public static FilterLeafNode NotEquals(IFilterValue leftValue, IFilterValue rightValue)
		{
			return Compare(leftValue, ComparisonOperator.NotEqual, rightValue);
		}

		public static FilterLeafNode Greater(int fieldId, string value)
		{
			return Compare(Field(fieldId), ComparisonOperator.GreaterThan, Value(value));
		}

		public static FilterLeafNode GreaterEqual(int fieldId, string value)
		{
			return Compare(Field(fieldId), ComparisonOperator.GreaterEqual, Value(value));
		}

		public static FilterLeafNode GreaterEqual(IFilterValue leftValue, string rightValue)
		{
			return Compare(leftValue, ComparisonOperator.GreaterEqual, Value(rightValue));
		}

		public static FilterLeafNode GreaterEqual(IFilterValue leftValue, IFilterValue rightValue)
		{
			return Compare(leftValue, ComparisonOperator.GreaterEqual, rightValue);
		}

		public static FilterLeafNode GreaterEqual(int fieldId, IFilterValue rightValue)
		{
			return Compare(Field(fieldId), ComparisonOperator.GreaterEqual, rightValue);
		}

		/// <summary>
		/// Builds exactly the same leaf as GreaterEqual(int, string) and is kept only for existing
		/// callers.
		/// </summary>
		[NotNull]
		[Obsolete("Use GreaterEqual() instead.")]
		public static FilterLeafNode GreaterOrEqual(int fieldId, string value)
		{
			return Compare(Field(fieldId), ComparisonOperator.GreaterEqual, Value(value));
		}

		public static FilterLeafNode Less(int fieldId, string value)
		{
			return Compare(Field(fieldId), ComparisonOperator.LessThan, Value(value));
		}

		public static FilterLeafNode Less(int fieldId, IFilterValue rightValue)
		{
			return Compare(Field(fieldId), ComparisonOperator.LessThan, rightValue);
		}

		public static FilterLeafNode Less(IFilterValue leftValue, IFilterValue rightValue)
		{
			return Compare(leftValue, ComparisonOperator.LessThan, rightValue);
		}

		public static FilterLeafNode LessEqual(int fieldId, string value)
		{
			return Compare(Field(fieldId), ComparisonOperator.LessEqual, Value(value));
		}

		public static FilterLeafNode LessEqual(IFilterValue leftValue, string rightValue)
		{
			return Compare(leftValue, ComparisonOperator.LessEqual, Value(rightValue));
		}

		public static FilterLeafNode LessEqual(IFilterValue leftValue, IFilterValue rightValue)
		{
			return Compare(leftValue, ComparisonOperator.LessEqual, rightValue);
		}

		public static FilterLeafNode LessEqual(int fieldId, IFilterValue rightValue)
		{
			return Compare(Field(fieldId), ComparisonOperator.LessEqual, rightValue);
		}

		/// <summary>
		/// Compares two fields of the same record: both sides are FieldIdFilterValue, so no
		/// constant is involved.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "leftField", Justification = "'leftFieldId' is perfeclty ok.")]
		public static FilterLeafNode Greater(int leftFieldId, int rightFieldId)
		{
			return Compare(Field(leftFieldId), ComparisonOperator.GreaterThan, Field(rightFieldId));
		}

		public static FilterLeafNode Greater(int fieldId, IFilterValue rightValue)
		{
			return Compare(Field(fieldId), ComparisonOperator.GreaterThan, rightValue);
		}

		public static FilterLeafNode Greater(IFilterValue leftValue, IFilterValue rightValue)
		{
			return Compare(leftValue, ComparisonOperator.GreaterThan, rightValue);
		}

		/// <summary>
		/// A purely numeric code gets a "#" prefix; anything else passes through unchanged. For
		/// example, "12" becomes "#12", while "#12", "abc", null and "" stay as they are.
		/// </summary>
		public static ConstantFilterValue CatalogValue(string value)
		{
			int temp;
			if (!string.IsNullOrEmpty(value))
			{
				if (!value.StartsWith("#", StringComparison.CurrentCulture))
				{
					if (int.TryParse(value, out temp))
					{
						return Value("#" + value);
					}
				}
			}

			return Value(value);
		}

		/// <summary>
		/// Each part is normalised the same way as in the one-argument overload, and the two parts
		/// are then joined with "~". For example, ("3", "5") gives "#3~#5", ("abc", "5") gives
		/// "abc~#5", and (null, "5") gives "~#5" because a null string concatenates as empty.
		/// </summary>
		public static ConstantFilterValue CatalogValue(string value, string parentValue)
		{
			int temp;
			if (!string.IsNullOrEmpty(value))
			{
				if (!value.StartsWith("#", StringComparison.CurrentCulture))
				{
					if (int.TryParse(value, out temp))
					{
						value = "#" + value;
					}
				}
			}

			if (!string.IsNullOrEmpty(parentValue))
			{
				if (!parentValue.StartsWith("#", StringComparison.CurrentCulture))
				{
					if (int.TryParse(parentValue, out temp))
					{
						parentValue = "#" + parentValue;
					}
				}
			}

			return Value(value + "~" + parentValue);
		}

		public static ConstantFilterValue CatalogValue(int value)
		{
			return Value("#" + value);
		}

		/// <summary>
		/// Invariant culture keeps the numbers free of culture-specific formatting; (7, 2) gives
		/// "#7~#2".
		/// </summary>
		public static ConstantFilterValue CatalogValue(int value, int parentValue)
		{
			return Value(string.Format(CultureInfo.InvariantCulture, "#{0}~#{1}", value, parentValue));
		}

		/// <summary>
		/// Plain concatenation is used here, not string.Format, so the braces stay doubled in the
		/// output: (7, 3) gives "#7{{3}}".
		/// </summary>
		public static ConstantFilterValue CatalogValueWithTenant(int value, int tenant)
		{
			return Value("#" + value + "{{" + tenant + "}}");
		}

		[NotNull]
		public static ConstantFilterValue Value(object filterValue)
		{
			return new ConstantFilterValue { Value = filterValue };
		}

		[NotNull]
		public static ConstantFilterValue Value([NotNull] IBusinessObject bo, int fieldId)
		{
			// The value is turned into its filter string form using the field's schema, so it
			// compares the way the parser expects for that field type.
			IFieldSchema schema = bo.InfoArea.Schema[fieldId];
			object value = bo.GetObject(fieldId);
			string filterString = FilterTools.ValueToFilterString(bo.InfoArea.Services, value, schema);
			// The constant holds the converted string, not the raw object read from the record.
			return new ConstantFilterValue { Value = filterString };
		}

		/// <summary>
		/// GeoDistance marks the field value as a distance computation; the location, or in the
		/// next overload the other field's uid, travels in FunctionArguments for whatever evaluates
		/// the filter.
		/// </summary>
		[NotNull]
		public static FieldIdFilterValue GetDistanceValue(int fieldId, update.Lib.Contracts.Geolocation.Location location)
		{
			return new FieldIdFilterValue { FieldId = fieldId, Function = FilterValueFunction.GeoDistance, FunctionArguments = location };
		}

		[NotNull]
		public static FieldIdFilterValue GetDistanceValue(int fieldId, FieldUid fieldUid)
		{
			return new FieldIdFilterValue { FieldId = fieldId, Function = FilterValueFunction.GeoDistance, FunctionArguments = fieldUid };
		}

		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "RegEx")]
		public static FieldIdFilterValue GetRegExValue(int fieldId, string pattern)
		{
			return new FieldIdFilterValue { FieldId = fieldId, Function = FilterValueFunction.RegularExpression, FunctionArguments = pattern };
		}

		[NotNull]
		public static FieldIdFilterValue Field(int fieldId)
		{
			return new FieldIdFilterValue { FieldId = fieldId };
		}

		[NotNull]
		public static FieldIdFilterValue Field(int fieldId, FilterValueFunction function)
		{
			return new FieldIdFilterValue { FieldId = fieldId, Function = function };
		}

		[NotNull]
		public static NamedFieldFilterValue Field(string fieldName)
		{
			return new NamedFieldFilterValue { FieldName = fieldName };
		}

		[NotNull]
		public static NamedFieldFilterValue Field(string fieldName, FilterValueFunction function)
		{
			return new NamedFieldFilterValue { FieldName = fieldName, Function = function };
		}

		/// <summary>
		/// Every leaf factory in this class ends here, so this is the one place that decides which
		/// side is LValue and which is RValue.
		/// </summary>
		[NotNull]
		public static FilterLeafNode Compare(IFilterValue leftValue, ComparisonOperator op, IFilterValue rightValue)
		{
			return new FilterLeafNode { LValue = leftValue, Operator = op, RValue = rightValue };
		}

		/// <summary>
		/// Delegates to the enumerable overload. With no non-null nodes the result is null, but
		/// even a single node is wrapped in a one-child AND node, unlike Combine.
		/// </summary>
		[CanBeNull]
		public static FilterOperatorNode And(params IFilterNode[] nodes)
		{
			return And((IEnumerable<IFilterNode>)nodes);
		}

		[CanBeNull]
		public static FilterOperatorNode And(IEnumerable<IFilterNode> nodes)
		{
			FilterOperatorNode operatorNode = null;
			if (nodes == null)
			{
				return null;
			}

			// The loop variable is typed FilterNodeBase, so other IFilterNode implementations fail
			// the cast; Or accepts any IFilterNode.
			foreach (FilterNodeBase filterNodeBase in nodes)
			{
				if (filterNodeBase != null)
				{
					if (operatorNode == null)
					{
						operatorNode = new FilterOperatorNode { Operator = BooleanOperator.And };
					}

					operatorNode.Children.Add(filterNodeBase);
				}
			}

			return operatorNode;
		}

		/// <summary>
		/// Builds an AND from the non-null results of func. One result is returned as is; a second
		/// wraps both in an AND node; later ones are appended to it. Items giving a, null, b, c
		/// produce AND(a, b, c). If the first result is itself an AND node, it is nested inside the
		/// new node, not merged into it.
		/// </summary>
		[CanBeNull]
		public static FilterNodeBase And<T>(IEnumerable<T> items, Func<T, FilterNodeBase> func)
		{
			if (items == null)
			{
				return null;
			}

			FilterNodeBase filter = null;
			bool isNextFilter = true;
			foreach (T item in items)
			{
				FilterNodeBase result = func(item);
				if (result != null)
				{
					if (filter == null)
					{
						filter = result;
					}
					else if (isNextFilter)
					{
						// After this point the filter is always the FilterOperatorNode built by
						// And, so the cast on the following appends holds.
						isNextFilter = false;
						filter = And(filter, result);
					}
					else
					{
						((IFilterOperatorNode)filter).Children.Add(result);
					}
				}
			}

			return filter;
		}

		/// <summary>
		/// Null entries are skipped, and the node is created lazily, so an empty or all-null input
		/// returns null.
		/// </summary>
		[CanBeNull]
		public static FilterOperatorNode Or(IEnumerable<IFilterNode> nodes)
		{
			FilterOperatorNode operatorNode = null;
			if (nodes == null)
			{
				return null;
			}

			foreach (IFilterNode filterNodeBase in nodes )
			{
				if (filterNodeBase != null)
				{
					if (operatorNode == null)
					{
						operatorNode = new FilterOperatorNode { Operator = BooleanOperator.Or };
					}

					operatorNode.Children.Add(filterNodeBase);
				}
			}

			return operatorNode;
		}

		[CanBeNull]
		public static FilterOperatorNode Or(params IFilterNode[] nodes)
		{
			return Or((IEnumerable<IFilterNode>)nodes);
		}

		[CanBeNull]
		public static IFilterNode Parse(string filter)
		{
			return FilterParser.Parse(filter);
		}

		/// <summary>
		/// Returns a filter matching records created at or after the given point in time.
		/// </summary>
		/// <param name="dt">a datetime with hours and minutes</param>
		/// <returns>a filter</returns>
		[NotNull]
		public static FilterNodeBase NewSince(DateTime dt)
		{
			// A record matches if field 4010 is after the date, or is the same date and field 4015
			// is at or after the time. The date and time strings must keep these fixed-width
			// formats so that the string comparisons order them correctly.
			string millis = DateTools.ToYYYYMMDD(dt); // yyyyMMdd
			string time = DateTools.ToHHMMSSFFF(dt);  // hhmmssfff

			return Or(
				Greater(4010, millis),
				And(
					Equals(4010, millis),
					GreaterEqual(4015, time)));
		}

		/// <summary>
		/// Pre-order walk: a node comes before its children, and siblings come in list order. A
		/// null node yields nothing.
		/// </summary>
		[NotNull]
		public static IEnumerable<IFilterNode> Nodes(this IFilterNode node)
		{
			if (node != null)
			{
				yield return node;

				var operatorNode = node as FilterOperatorNode;
				if (operatorNode == null)
				{
					yield break;
				}

				// Children are cast to FilterNodeBase as they are enumerated, so any other child
				// type throws here.
				foreach (FilterNodeBase child in operatorNode.Children)
				{
					foreach (IFilterNode childNode in child.Nodes())
					{
						yield return childNode;
					}
				}
			}
		}

		/// <summary>
		/// Like Nodes but yields only operator nodes; a leaf at the root yields an empty sequence
		/// and stops the walk.
		/// </summary>
		[NotNull]
		public static IEnumerable<FilterOperatorNode> OperatorNodes(this IFilterNode node)
		{
			if (node != null)
			{
				var operatorNode = node as FilterOperatorNode;
				if (operatorNode == null)
				{
					yield break;
				}

				yield return operatorNode;

				foreach (FilterNodeBase child in operatorNode.Children)
				{
					foreach (FilterOperatorNode operatorNode1 in child.OperatorNodes())
					{
						yield return operatorNode1;
					}
				}
			}
		}

		/// <summary>
		/// Checks every operator node, nested ones included, so an OR anywhere below an AND root
		/// counts.
		/// </summary>
		public static bool ContainsOperator(this IFilterNode filter, BooleanOperator @operator)
		{
			if (filter == null)
			{
				return false;
			}

			return filter.OperatorNodes().Any(operatorNode => operatorNode.Operator == @operator);
		}

		[NotNull]
		public static IEnumerable<FilterLeafNode> LeafNodes(this IFilterNode node)
		{
			if (node == null)
			{
				return new FilterLeafNode[] { };
			}

			return node.Nodes().OfType<FilterLeafNode>();
		}

		/// <summary>
		/// For each leaf the left value comes before the right one, and a null side is skipped
		/// rather than yielded.
		/// </summary>
		[NotNull]
		public static IEnumerable<IFilterValue> Values(this IFilterNode node)
		{
			if (node != null)
			{
				foreach (FilterLeafNode leafNode in node.Nodes().OfType<FilterLeafNode>())
				{
					if (leafNode.LValue != null)
					{
						yield return leafNode.LValue;
					}

					if (leafNode.RValue != null)
					{
						yield return leafNode.RValue;
					}
				}
			}
		}

		/// <summary>
		/// IFieldComparison describes a filter node like fieldId=value
		/// </summary>
		private class FieldComparison : IFieldComparison
		{
			public int FieldId { get; set; }
			public ComparisonOperator Operator { get; set; }
			public object Value { get; set; }
			public IFilterNode FilterNode { get; set; }
		}

		/// <summary>
		/// Only leaves shaped as "field id on the left, constant on the right" are reported. A leaf
		/// written as constant-versus-field, named-field leaves and field-versus-field leaves are
		/// skipped.
		/// </summary>
		[NotNull]
		public static IEnumerable<IFieldComparison> FieldComparisonNodes(this IFilterNode node)
		{
			if (node != null)
			{
				foreach (FilterLeafNode leafNode in node.LeafNodes())
				{
					var lValue = leafNode.LValue as FieldIdFilterValue;
					var rValue = leafNode.RValue as ConstantFilterValue;

					if (lValue != null && rValue != null)
					{
						yield return new FieldComparison { FieldId = lValue.FieldId, Operator = leafNode.Operator, Value = rValue.Value, FilterNode = leafNode };
					}
				}
			}
		}

		[CanBeNull]
		public static IFilterNode Find(this IFilterNode node, Func<IFilterNode, bool> match)
		{
			// Nodes() returns an empty sequence for null, so a null node yields null rather than
			// throwing.
			return node.Nodes().FirstOrDefault(match);
		}

		/// <summary>
		/// Detaches the node and then reduces its former parent, so a parent left with one child
		/// collapses into it. For example, removing b from a root AND(a, b) returns a. A node with
		/// no parent is left alone, and the result is null.
		/// </summary>
		[CanBeNull]
		public static IFilterNode Remove([NotNull] this IFilterNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			IFilterOperatorNode parent = node.Parent;
			if (parent == null)
			{
				return null;
			}

			// After this removal the parent may hold zero or one child, which is the case Reduce
			// exists to handle.
			parent.Children.Remove(node);
			return parent.Reduce();
		}

		/// <summary>
		/// Returns the node that now stands where the old one stood. At the root nothing is linked:
		/// the replacement is simply returned, and the caller must keep it as the new tree.
		/// </summary>
		public static IFilterNode Replace([NotNull] this IFilterNode node, [NotNull] IFilterNode replacement)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			if (replacement == null)
			{
				throw new ArgumentNullException("replacement");
			}

			IFilterOperatorNode parent = node.Parent;
			if (parent == null)
			{
				return replacement;
			}

			int index = parent.Children.IndexOf(node);
			// The parent link says this node is a child, but the parent's list does not contain
			// it; the tree is left untouched and the original node is returned.
			if (index < 0)
			{
				return node;
			}

			// The Parent link is set after the slot is assigned, so the replacement points back to
			// the same parent as the node it replaced.
			parent.Children[index] = replacement;
			replacement.Parent = parent;
			return replacement;
		}

		/// <summary>
		/// Follows Parent links recursively until a node without a parent is reached.
		/// </summary>
		[NotNull]
		public static IFilterNode Root([NotNull] this IFilterNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			return node.Parent != null ? Root(node.Parent) : node;
		}

		/// <summary>
		/// Collapses an operator node that has too few children and returns the root of the tree
		/// that results. With two or more children nothing changes.
		/// </summary>
		[CanBeNull]
		public static IFilterNode Reduce(this IFilterOperatorNode node)
		{
			if (node == null)
			{
				return null;
			}

			int count = node.Children.Count;
			switch (count)
			{
				// One child takes the operator node's place. Inside OR(x, AND(a)), the AND node is
				// replaced by a, leaving OR(x, a), and the OR root is returned.
				case 1:
					IFilterNode firstChild = node.Children[0];
					IFilterOperatorNode parent = node.Parent;
					if (parent != null)
					{
						// Re-inserting at the same index keeps sibling order, which the AND/OR
						// text form depends on when printed.
						int index = parent.Children.IndexOf(node);
						parent.Children.RemoveAt(index);
						// The parent link is cleared before insertion, so the insert sees a node
						// with no parent; whether Insert then sets Parent is up to the children
						// collection.
						firstChild.Parent = null;
						parent.Children.Insert(index, firstChild);
						return Root(parent);
					}

					// With no parent, the child is detached from this node so the caller gets it
					// back as a standalone root.
					node.Children.RemoveAt(0);
					return firstChild;
				case 0:
					IFilterOperatorNode operatorParent = node.Parent;
					if (operatorParent != null)
					{
						// An empty operator node is removed entirely rather than left behind as an
						// always-true or always-false group; the parent is not reduced further, so
						// it may now hold a single child.
						operatorParent.Children.Remove(node);
						return Root(operatorParent);
					}

					return null;
				default:
					return Root(node);
			}
		}

		/// <summary>
		/// When target is already an operator node of the same kind, add is appended to it in
		/// place, which changes the caller's tree. Otherwise a new two-child node is built. Any op
		/// other than Or produces an AND.
		/// </summary>
		[CanBeNull]
		public static IFilterNode Combine(BooleanOperator op, IFilterNode target, IFilterNode add)
		{
			// The same reference on both sides is not combined with itself; this also covers the
			// case where both are null, which returns null.
			if (target == add)
			{
				return add;
			}

			if (add == null)
			{
				return target;
			}

			if (target == null)
			{
				return add;
			}

			var fon = target as FilterOperatorNode;
			// Only the target is flattened. If add is an operator node of the same kind, it is
			// nested as a single child rather than merged.
			if (fon != null && fon.Operator == op)
			{
				fon.Children.Add(add);
				return target;
			}

			if (op == BooleanOperator.Or)
			{
				return Or(target, add);
			}

			return And(target, add);
		}

		[CanBeNull]
		public static IFilterNode Combine(BooleanOperator op, params IFilterNode[] nodes)
		{
			return Combine(op, (IEnumerable<IFilterNode>)nodes);
		}

		/// <summary>
		/// Unlike And and Or, a single non-null node is returned unwrapped. An operator node is
		/// created only when a second node arrives, and the first node becomes its first child.
		/// Input a, null, b gives op(a, b), and input a alone gives a.
		/// </summary>
		[CanBeNull]
		public static IFilterNode Combine(BooleanOperator op, [CanBeNull] IEnumerable<IFilterNode> nodes)
		{
			IFilterNode result = null;
			if (nodes == null)
			{
				return null;
			}

			FilterOperatorNode operatorNode = null;
			// Each element is cast to FilterNodeBase, so an IFilterNode of any other type throws
			// InvalidCastException here.
			foreach (FilterNodeBase filterNodeBase in nodes)
			{
				if (filterNodeBase != null)
				{
					if (result == null)
					{
						result = filterNodeBase;
					}
					else
					{
						if (operatorNode == null)
						{
							operatorNode = new FilterOperatorNode { Operator = op };
							operatorNode.Children.Add(result);
							result = operatorNode;
						}

						operatorNode.Children.Add(filterNodeBase);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Gives the textual symbol for each operator; ParseComparisonOperator maps each of these
		/// symbols back to the same value.
		/// </summary>
		public static string ToString(ComparisonOperator op)
		{
			switch (op)
			{
				case ComparisonOperator.Equal:
					return "=";
				case ComparisonOperator.NotEqual:
					return "<>";
				case ComparisonOperator.GreaterEqual:
					return ">=";
				case ComparisonOperator.GreaterThan:
					return ">";
				case ComparisonOperator.LessEqual:
					return "<=";
				case ComparisonOperator.LessThan:
					return "<";
				case ComparisonOperator.EmptySet:
					return "()";
				case ComparisonOperator.NotEmptySet:
					return ")(";
				case ComparisonOperator.Like:
					return "LIKE";
				default:
					throw new NotSupportedException( string.Format(CultureInfo.InvariantCulture, "Comparison operator {0} is not supported.", op));
			}
		}

		/// <summary>
		/// Every comparison is against the whole string, so "&gt;=" can never be taken for "&gt;".
		/// Only LIKE is matched without regard to case; "like" is accepted, but the symbols must
		/// match exactly.
		/// </summary>
		public static ComparisonOperator ParseComparisonOperator(string op)
		{
			if (op == null)
			{
				throw new ArgumentNullException("op");
			}

			if (string.CompareOrdinal(op, "=") == 0)
			{
				return ComparisonOperator.Equal;
			}

			if (string.Compare(op, "LIKE", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return ComparisonOperator.Like;
			}

			if (string.CompareOrdinal(op, ">=") == 0)
			{
				return ComparisonOperator.GreaterEqual;
			}

			if (string.CompareOrdinal(op, ">") == 0)
			{
				return ComparisonOperator.GreaterThan;
			}

			if (string.CompareOrdinal(op, "<=") == 0)
			{
				return ComparisonOperator.LessEqual;
			}

			if (string.CompareOrdinal(op, "<") == 0)
			{
				return ComparisonOperator.LessThan;
			}

			if (string.CompareOrdinal(op, "<>") == 0)
			{
				return ComparisonOperator.NotEqual;
			}

			if (string.CompareOrdinal(op, "()") == 0)
			{
				return ComparisonOperator.EmptySet;
			}

			if (string.CompareOrdinal(op, ")(") == 0)
			{
				return ComparisonOperator.NotEmptySet;
			}

			throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Comparison operator {0} is not supported.", op));
		}

		public static string ToString(BooleanOperator op)
		{
			switch (op)
			{
				case BooleanOperator.And:
					return "AND";
				case BooleanOperator.Or:
					return "OR";
				default:
					throw new NotSupportedException( string.Format(CultureInfo.InvariantCulture, "Boolean operator {0} is not supported.", op));
			}
		}

		/// <summary>
		/// A null op matches neither keyword and so ends in FormatException rather than
		/// ArgumentNullException.
		/// </summary>
		public static BooleanOperator ParseBooleanOperator(string op)
		{
			if (string.Compare(op, "AND", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return BooleanOperator.And;
			}

			if (string.Compare(op, "OR", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return BooleanOperator.Or;
			}

			throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Boolean operator {0} is not supported.", op));
		}

		/// <summary>
		/// Same matching as ParseBooleanOperator, but unrecognised or null input returns Undefined
		/// instead of throwing, so callers must check for that value.
		/// </summary>
		public static BooleanOperator TryParseBooleanOperator(string op)
		{
			if (string.Compare(op, "AND", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return BooleanOperator.And;
			}

			if (string.Compare(op, "OR", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return BooleanOperator.Or;
			}

			return BooleanOperator.Undefined;
		}
	}
}
