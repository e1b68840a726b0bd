namespace update.Crm.Filters
{
	using System;
	using System.Globalization;
	using System.Text.RegularExpressions;

	using update.Crm.Contracts.Filters;
	using update.Crm.Data;
	using update.Lib;
	using update.Lib.ComponentModel;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Exceptions;
	using update.Lib.Extensions;

	/// <summary>
	/// Contains logic to test instances against <see cref="FilterNodeBase">filters</see>
	/// </summary>
	public static class ReflectionFilter {

		/// <summary>
		/// Gets or sets a list of characters that are used to create wildcard expressions.
		/// </summary>
		/// <value>The wildcard characters.</value>
		[Obsolete("Use StringExtensions.IsContainingWildcards() instead!")]
		public static readonly char[] WildcardCharacters = { '?', '*' };

		/// <summary>
		/// Tests if a bo instance matches a filter.
		/// </summary>
		/// <param name="filter">The filter to use for testing.</param>
		/// <param name="value">The bo instance to test.</param>
		/// <returns>
		/// <c>True</c> if the <paramref name="value"/> matches the <paramref name="filter"/>.
		/// </returns>
		public static bool IsMatch(IFilterNode filter, object value) {
			// Unlike BusinessObjectFilter, a null filter falls into the operator cast and then
			// throws on its members.
			var leaf = filter as FilterLeafNode;
			if (leaf != null) {
				return IsMatch(leaf, value);
			}
			return IsMatch((IFilterOperatorNode) filter, value);
		}

		/// <summary>
		/// Creates a <see cref="Predicate{T}"/> to check BO's against the specified <see cref="FilterNodeBase"/>.
		/// </summary>
		public static Predicate<object> CreateMatchPredicate(FilterNodeBase filter) {
			return new Matcher(filter).IsMatch;
		}

		#region Helpers

		private class Matcher {
			private readonly FilterNodeBase _filter;

			public Matcher(FilterNodeBase filter) {
				if (filter == null) {
					throw new ArgumentNullException("filter");
				}
				_filter = filter;
			}

			public bool IsMatch(object bo) {
				return ReflectionFilter.IsMatch(_filter, bo);
			}
		}

		#endregion

		private static bool IsMatch(IFilterOperatorNode filter, object value) {
			BooleanOperator op = filter.Operator;
			foreach (FilterNodeBase node in filter.Children) {
				bool nodeIsMatch = IsMatch(node, value);
				if (op == BooleanOperator.And) {
					if (!nodeIsMatch) {
						// Any mismatch in AND leads to failure
						return false;
					}
				}
				else if (op == BooleanOperator.Or) {
					if (nodeIsMatch) {
						// Any match in OR leads to match
						return true;
					}
				}
			}
			// AND without mismatches matches ALL
			return op != BooleanOperator.Or;
		}

		private static bool IsMatch(FilterLeafNode filter, object value) {
			object left = Evaluate(filter.LValue, value);
			object right = Evaluate(filter.RValue, value);
			// The converter comes from the current session, so matching needs an active session.
			ITypeConverter typeConverter = Session.Current.Get<ITypeConverter>();

			return IsMatch(left, filter.Operator, right, typeConverter);
		}

		private static bool IsMatch(object leftValue, ComparisonOperator op, object rightValue, ITypeConverter typeConverter) {
			// Optimize for wildcard comparisons so we can use Regex Matching instead of costly syncronisation everytime.
			if (op == ComparisonOperator.Equal || op == ComparisonOperator.NotEqual) {
				var right = rightValue as string;
				if (right != null && !string.IsNullOrEmpty(right) && Expressions.ContainsWildcards(right)) {
					bool result = IsWildcardMatch(leftValue, rightValue, typeConverter);
					return op == ComparisonOperator.Equal ? result : !result;
				}
			}

			// Compare orders a null value before any non-null value.
			int cmp = Compare(leftValue, rightValue, typeConverter);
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

		private static bool IsWildcardMatch(object leftValue, object rightValue, ITypeConverter typeConverter) {
			// Non-string values are converted to string before the wildcard pattern is applied; a
			// null value is matched as an empty string.
			var left = leftValue == null ? string.Empty : (string) ChangeDataType(leftValue, typeof (string), typeConverter);
			string right = ((string) ChangeDataType(rightValue, typeof (string), typeConverter)).ToRegexPattern();

			return Regex.IsMatch(left, right);
		}

		private static int Compare(object leftValue, object rightValue, ITypeConverter typeConverter) {
			// The right value takes on the left value's type, so the left side decides the
			// comparison semantics.
			if (leftValue == null || rightValue == null) {
				return leftValue == null ? (rightValue == null ? 0 : -1) : 1;
			}
			object right = ChangeDataType(rightValue, leftValue.GetType(), typeConverter);
			var icomparable = leftValue as IComparable;
			if (icomparable == null) {
				throw new ArgumentException("leftValue must not be null");
			}
			return icomparable.CompareTo(right);
		}

		private static object ChangeDataType(object value, Type type, ITypeConverter typeConverter) {
			// Only an exact type match skips conversion; a subclass instance still goes through
			// ConvertTo.
			if (value.GetType() == type) {
				return value;
			}
			// String input is parsed through the session converter for the listed types only;
			// other target types throw.
			var valueStr = value as string;
			if (valueStr == null) {
				return value.ConvertTo(type);
			}
			if (type == typeof (string)) {
				return valueStr;
			}
			if (type == typeof (short)) {
				return typeConverter.ToInt16(valueStr);
			}
			if (type == typeof (int)) {
				return typeConverter.ToInt32(valueStr);
			}
			if (type == typeof (long)) {
				return typeConverter.ToInt64(valueStr);
			}
			if (type == typeof (double)) {
				return typeConverter.ToDouble(valueStr);
			}
			if (type == typeof (bool)) {
				return typeConverter.ToBoolean(valueStr);
			}
			if (type == typeof (DateTime)) {
				return typeConverter.ToDate(valueStr);
			}
			if (type == typeof (TimeSpan)) {
				return typeConverter.ToTime(valueStr);
			}
			throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Data type '{0}' is not supported.", type.FullName));
		}

		private static object Evaluate(IFilterValue value, object instance) {
			if (value == null) {
				return null;
			}
			var constant = value as ConstantFilterValue;
			if (constant != null) {
				return constant.Value;
			}
			var namedField = value as INamedField;
			if (namedField != null) {
				string fieldName = namedField.FieldName;
				// The field name must be a public instance property; an unknown name yields null
				// from GetProperty and then throws.
				return instance.GetType().GetProperty(fieldName).GetValue(instance, null);
			}
			var field = value as FieldIdFilterValue;
			if (field == null) {
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Filter values of type '{0}' are not supported.", value.GetType().FullName));
			}
			int fieldId = field.FieldId;
			if (!instance.GetType().IsArray) {
				throw new NotSupportedException("Reflection filters only support arrays for filter expression using field ids.");
			}
			var array = instance as Array;
			if (array != null) {
				// The field id is used directly as a zero-based array index.
				return array.GetValue(fieldId);
			}
			return null;
		}
	}
}
