/*
 * Decides whether one business object satisfies a filter tree. A null filter matches, leaf nodes
 * go to a comparison, and every other node folds its children with And or Or; CreateMatchPredicate
 * binds the same check to one non-null filter. For a leaf, both operands are evaluated to a value
 * plus, for field references, the field's schema, and the left schema then steers conversion.
 * Wildcard and regex operators match the left value's filter-string form, a "child~parent" value
 * on a field with a parent catalog splits into two equality checks, and other operators go through
 * Compare.
 */
namespace update.Crm.Filters
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Text.RegularExpressions;

	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Filters;
	using update.Crm.Contracts.Schema;
	using update.Crm.Contracts.Services;
	using update.Crm.Extensions;
	using update.Crm.Schema;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Contracts.Exceptions;

	/// <summary>
	/// Contains logic to test <see cref="BusinessObject">bos</see> against <see cref="FilterNodeBase">filters</see>.
	/// </summary>
	public static class BusinessObjectFilter {
		/// <summary>
		/// FieldSchema stays null for constants and null operands, so schema-driven steps such as
		/// catalog handling are skipped for them.
		/// </summary>
		private class EvaluationResult {
			public object Value { get; set; }
			public IFieldSchema FieldSchema { get; set; }
		}

		#region Match BusinessObject against Filter

		/// <summary>
		/// Tests if a <see cref="BusinessObject">bo</see> matches a filter.
		/// </summary>
		/// <param name="filter">The filter to use for testing.</param>
		/// <param name="bo">The <see cref="BusinessObject">bo</see> to test.</param>
		/// <returns><c>True</c> if the <see cref="BusinessObject">bo</see> matches the <see cref="FilterNodeBase">filter</see>.</returns>
		public static bool IsMatch(IFilterNode filter, IBusinessObject bo) {
			// Matcher rejects null up front, so predicates from CreateMatchPredicate reach this
			// case only for null child nodes.
			if (filter == null) {
				return true;
			}
			var leaf = filter as FilterLeafNode;
			if (leaf != null) {
				return IsMatch(leaf, bo);
			}
			return IsMatch((IFilterOperatorNode) filter, bo);
		}

		/// <summary>
		/// Creates a <see cref="Predicate{T}"/> to check BO's against the specified <see cref="IFilterNode"/>.
		/// </summary>
		public static Predicate<IBusinessObject> CreateMatchPredicate(IFilterNode filter) {
			return new Matcher(filter).IsMatch;
		}

		#region Helpers

		private class Matcher {
			private readonly IFilterNode _filter;

			public Matcher(IFilterNode filter) {
				if (filter == null) {
					throw new ArgumentNullException("filter");
				}
				_filter = filter;
			}

			public bool IsMatch(IBusinessObject bo) {
				return BusinessObjectFilter.IsMatch(_filter, bo);
			}
		}

		#endregion

		/// <summary>
		/// Evaluation stops at the first child that decides the result: a mismatch under And, a
		/// match under Or. With no children, And yields true and Or yields false, so an empty Or
		/// group matches nothing.
		/// </summary>
		private static bool IsMatch(IFilterOperatorNode filter, IBusinessObject bo) {
			BooleanOperator op = filter.Operator;
			foreach (IFilterNode node in filter.Children) {
				bool nodeIsMatch = IsMatch(node, bo);
				if (op == BooleanOperator.And) {
					if (!nodeIsMatch) {
						// Any mismatch in AND leads to BO mismatch
						return false;
					}
				}
				else if (op == BooleanOperator.Or) {
					if (nodeIsMatch) {
						// Any match in OR leads to total BO match
						return true;
					}
				}
			}
			// AND without mismatches matches ALL
			return op != BooleanOperator.Or;
		}

		private static bool IsMatch(FilterLeafNode filter, IBusinessObject bo) {
			EvaluationResult left = Evaluate(filter.LValue, bo);
			EvaluationResult right = Evaluate(filter.RValue, bo);
			IServiceContainer services = bo.Session.Services;

			IFieldSchema schema = left.FieldSchema;

			var rightString = right.Value as string;

			// A right value such as "12~3" is split on '~': parts[0] must equal the field's own
			// catalog value and parts[1] the parent field's. Both are tested with equality
			// whatever the leaf's operator, and any further parts are ignored.
			if (schema != null && schema.HasParentCatalog() && !string.IsNullOrEmpty(rightString) && rightString.Contains("~")) {
				string[] parts = rightString.Split('~');
				int parentFieldId = schema.CatalogParentFieldId;

				// For an object with a valid Uid whose parent field IsSet, that field is read
				// before the parent sub-filter looks at it.
				if (bo.Uid.IsValid && bo.IsSet(parentFieldId)) {
					bo.Read(parentFieldId);
				}

				FilterLeafNode childFilter = Filter.Equals(schema.FieldId, Filter.CatalogValue(parts[0]));
				FilterLeafNode parentFilter = Filter.Equals(parentFieldId, Filter.CatalogValue(parts[1]));

				return IsMatch(childFilter, bo) && IsMatch(parentFilter, bo);
			}

			return IsMatch(services, left.Value, filter.Operator, right.Value, schema);
		}

		[NotNull]
		private static EvaluationResult Evaluate(IFilterValue value, IBusinessObject bo) {
			if (value == null) {
				return new EvaluationResult();
			}
			var constant = value as ConstantFilterValue;
			if (constant != null) {
				return new EvaluationResult { Value = constant.Value };
			}
			var namedField = value as NamedFieldFilterValue;
			if (namedField != null) {
				string fieldName = namedField.FieldName;
				// A named field is resolved to its id through the object's info area, so named and
				// numbered references give the same value and schema.
				int fieldId = bo.InfoArea.ToFieldId(fieldName);
				return new EvaluationResult { Value = bo.GetObject(fieldId), FieldSchema = bo.InfoArea.Schema[fieldId] };
			}
			var field = value as FieldIdFilterValue;
			if (field != null) {
				int fieldId = field.FieldId;
				return new EvaluationResult { Value = bo.GetObject(fieldId), FieldSchema = bo.InfoArea.Schema[fieldId] };
			}
			throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Filter values of type '{0}' are not supported.", value.GetType().FullName));
		}
		
		private static bool IsMatch(IServiceLocator services, object leftValue, ComparisonOperator op, object rightValue, IFieldSchema schema) {
			var right = rightValue as string;

			// Optimize for wildcard comparisons so we can use Regex Matching instead of costly syncronisation everytime.
			if (op == ComparisonOperator.Equal || op == ComparisonOperator.NotEqual) {
				// A non-empty string with wildcards turns Equal and NotEqual into a pattern match,
				// with NotEqual negating the result; Compare is not used on this path.
				if (right != null && !string.IsNullOrEmpty(right) && Expressions.ContainsWildcards(right)) {
					bool result = IsWildcardMatch(FilterTools.ValueToFilterString(services, leftValue, schema), right);
					return op == ComparisonOperator.Equal ? result : !result;
				}
			}
			// The right string is used as a raw pattern, so it matches anywhere in the left string
			// unless it anchors itself. Any operator not handled here or in the switch below still
			// runs Compare and then ends in an exception.
			if (op == ComparisonOperator.RegexMatch && right != null) {
				return Regex.IsMatch(FilterTools.ValueToFilterString(services, leftValue, schema), right);
			}

			int cmp = Compare(services, leftValue, rightValue, schema);
			switch (op) {
				case ComparisonOperator.Equal:
					return cmp == 0;
				case ComparisonOperator.NotEqual:
					return cmp != 0;
				case ComparisonOperator.Greater:
					return cmp > 0;
				case ComparisonOperator.GreaterEqual:
					return cmp >= 0;
				case ComparisonOperator.Less:
					return cmp < 0;
				case ComparisonOperator.LessEqual:
					return cmp <= 0;
				default:
					throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unsupported comparison operator '{0}'.", op));
			}
		}

		private static bool IsWildcardMatch(string leftValue, string rightValue) {
			string regexPattern = rightValue.ToRegexPattern();
			return Regex.IsMatch(leftValue, regexPattern);
		}

		private static int Compare([NotNull] IServiceLocator services, [CanBeNull] object leftValue, [CanBeNull] object rightValue, [CanBeNull] IFieldSchema fieldSchema) {
			// Nulls sort before every non-null value, e.g. null against 5 gives -1, so Less
			// matches and Equal does not.
			if (leftValue == null && rightValue == null) {
				return 0;
			}
			if (leftValue == null) {
				return -1;
			}
			if (rightValue == null) {
				return +1;
			}
			var right = rightValue as string;
			// A text constant from the parser is turned into the field's typed value only when the
			// left value is not a string and a schema is known.
			if (!(leftValue is string) && right != null && fieldSchema != null) {
				rightValue = FilterTools.FilterStringToValue(services, right, fieldSchema);
			}
			// Only FormatException falls back to comparing string forms, e.g. double 1.5 against
			// "abc"; other conversion failures propagate.
			try {
				ConvertValues(ref leftValue, ref rightValue);
			}
			catch (FormatException) {
				leftValue = leftValue.ToString();
				rightValue = rightValue.ToString();
			}
			if (fieldSchema != null) {
				if (fieldSchema.IsCatalog()) {
					return CompareCatalog(leftValue.ToString(), rightValue.ToString());
				}
			}
			// When only the right value is IComparable, the comparison runs from the right and is
			// negated to keep the left-to-right sign.
			var icomparable = leftValue as IComparable;
			if (icomparable == null) {
				var icomparable2 = rightValue as IComparable;
				if (icomparable2 == null) {
					throw new ArgumentException("Either leftValue or rightValue must be comparable, but both are not!");
				}
				return -icomparable2.CompareTo(leftValue);
			}
			return icomparable.CompareTo(rightValue);
		}

		private static int CompareCatalog(string leftValue, string rightValue) {
			// Empty and "0" are treated as equal on both sides; otherwise the order is ordinal, so
			// "10" sorts before "9".
			if (string.IsNullOrEmpty(leftValue) || leftValue == "0") {
				if (string.IsNullOrEmpty(rightValue) || rightValue == "0") {
					return 0;
				}
			}
			return string.CompareOrdinal(leftValue, rightValue);
		}

		[Obsolete("Use Expressions.WildcardCharacters instead!")]
		public static readonly char[] WildcardCharacters = { '?', '*' };

		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate"), SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#"), SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#")]
		private static void ConvertValues(ref object leftValue, ref object rightValue) {
			if (leftValue == null || rightValue == null) {
				return;
			}
			// Types are tried widest first, and the first type that either value already has is
			// applied to both. For example, int 3 against double 2.5 converts both to double, and
			// int 7 against string "7" parses the string as int with invariant formatting. Values
			// of unlisted types, such as decimal, stay unchanged.
			foreach (Type targetType in new[] { typeof(double), typeof(float), typeof(ulong), typeof(long), typeof(uint), typeof(int), typeof(ushort), typeof(short) }) {
				if (targetType != leftValue.GetType() && targetType != rightValue.GetType()) {
					continue;
				}
				leftValue = Convert.ChangeType(leftValue, targetType, NumberFormatInfo.InvariantInfo);
				rightValue = Convert.ChangeType(rightValue, targetType, NumberFormatInfo.InvariantInfo);
				return;
			}
		}

		#endregion
	}
}
