/*
 * Turns filter text into a tree of filter nodes. A tokenizer splits the text into operators,
 * identifiers, numbers, text literals and groups; it is picked on first use by whether the current
 * application is the enterprise version and then cached, and only the standard one knows "like".
 * Parse walks the tokens left to right and folds each comparison or parenthesized group into the
 * tree so far with the last boolean operator seen, And by default. ReadOperatorNode builds each
 * comparison, and the helpers turn "F<digits>" identifiers into field ids and numbers into int or
 * double constants.
 */
namespace update.Crm.Filters
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Text.RegularExpressions;

	using update.Lib.Contracts.Annotations;
	using update.Crm.Contracts;
	using update.Crm.Contracts.Filters;
	using update.Lib;
	using update.Lib.ComponentModel;
	using update.Lib.Contracts.Exceptions;
	using update.Lib.Contracts.Parse;
	using update.Lib.Extensions;
	using update.Lib.Parse;

	public static partial class FilterParser {
		/// <summary>
		/// Keywords match case-insensitively, so "AND" and "and" are the same operator; identifiers
		/// may contain only word characters, dots, dollar signs and hyphens.
		/// </summary>
		private class FilterTokenizer : Tokenizer {
			private readonly Regex _rexIdentifier = new Regex("^[.\\w\\$-]+$", RegexOptions.Compiled | RegexOptions.Singleline);

			public FilterTokenizer() {
				CaseSensitive = false;
				AddToken("and", TokenType.Operator);
				AddToken("or", TokenType.Operator);
				AddToken("like", TokenType.Operator);
				AddToken("<", TokenType.Operator);
				AddToken(">", TokenType.Operator);
				AddToken(">=", TokenType.Operator);
				AddToken("<=", TokenType.Operator);
				AddToken("==", TokenType.Operator);
				AddToken("=", TokenType.Operator);
				AddToken("<>", TokenType.Operator);
				AddToken("][", TokenType.Operator);
				AddToken("[]", TokenType.Operator);
			}

			protected override bool IsIdentifier(string value) {
				return _rexIdentifier.IsMatch(value);
			}
		}

		private class EnterpriseFilterTokenizer : update.Lib.Enterprise.Parse.Tokenizer
		{
			private static readonly Regex _rexIdentifier = new Regex("^[.\\w\\$-]+$", RegexOptions.Compiled | RegexOptions.Singleline);

			public EnterpriseFilterTokenizer()
			{
				CaseSensitive = false;
				AddToken("and", TokenType.Operator);
				AddToken("or", TokenType.Operator);
				AddToken("<", TokenType.Operator);
				AddToken(">", TokenType.Operator);
				AddToken(">=", TokenType.Operator);
				AddToken("<=", TokenType.Operator);
				AddToken("==", TokenType.Operator);
				AddToken("=", TokenType.Operator);
				AddToken("<>", TokenType.Operator);
				AddToken("][", TokenType.Operator);
				AddToken("[]", TokenType.Operator);
			}

			protected override bool IsIdentifier(string value)
			{
				return _rexIdentifier.IsMatch(value);
			}
		}

		private static Tokenizer _filterTokenizer;
		/// <summary>
		/// The pattern is unanchored and case-insensitive, so "F" or "f" followed by digits
		/// anywhere counts as a field id. For example, "F12" and "abF12" both give 12, while
		/// "Field" does not match and stays a named field.
		/// </summary>
		private static readonly Regex _rexFieldId = new Regex("F([0-9]+)", RegexOptions.Singleline | RegexOptions.IgnoreCase);

		private static Tokenizer FilterTokenizerInstance
		{
			get
			{
				// The enterprise check runs once; a later change of that application setting does
				// not replace the cached tokenizer.
				return _filterTokenizer ?? (_filterTokenizer = CreateFilterTokenizer());
			}
		}

		private static Tokenizer CreateFilterTokenizer()
		{
			if (!ApplicationBase<ICrmBaseApplication>.Current.IsEnterpriseVersion)
			{
				return new FilterTokenizer();
			}
			return new EnterpriseFilterTokenizer();
		}

		/// <summary>
		/// Parses a string and returns a <see cref="FilterNodeBase"/>.
		/// </summary>
		/// <param name="filter">The filter as a <see cref="string"/>.</param>
		/// <returns>A filter object or <c>null</c>.</returns>
		[CanBeNull]
		public static IFilterNode Parse(string filter) {
			return Parse(filter, null);
		}

		/// <summary>
		/// Parses a string and returns a <see cref="FilterNodeBase"/>.
		/// </summary>
		/// <param name="filter">The filter as a <see cref="string"/>.</param>
		/// <param name="positionBias">a <see cref="IParsePosition"/> instance or <c>null</c>.</param>
		/// <returns>A filter object or <c>null</c>.</returns>
		[CanBeNull]
		public static IFilterNode Parse(string filter, IParsePosition positionBias) {
			using (var reader = FilterTokenizerInstance.CreateReader(new StringReader(filter), positionBias)) {
				return Parse(reader);
			}
		}

		/// <summary>
		/// Parses a function expression. Example: "NOW()".
		/// </summary>
		public static IFilterValue ParseFunction(string function) {
			if (function == null) {
				throw new ArgumentNullException("function");
			}
			using ( var strReader = new StringReader(function) )
			using ( ITokenReader reader = FilterTokenizerInstance.CreateReader(strReader) ) {
				// The text must start with an identifier naming the function; tokens left after
				// the function's own parse are not checked.
				string identifier = reader.Read(TokenType.Identifier).Value;
				return ParseFunction(reader, identifier);
			}
		}

		/// <summary>
		/// Parses a <see cref="string">sequence of characters</see> into a sequence of <see cref="FilterLeafNode">filter nodes</see>.
		/// </summary>
		/// <param name="reader">The <see cref="ITokenReader"/> to use when accessing the <see cref="string">input string</see>.</param>
		/// <returns>A <see cref="FilterNodeBase"/> containing the parsed nodes, or <c>null</c> if the input string doesn't contain any filter nodes.</returns>
		/// <exception cref="ParseException">The <see cref="string">input string</see> contains invalid syntax.</exception>
		[CanBeNull]
		private static IFilterNode Parse(ITokenReader reader) {
			// Each step combines the whole tree so far with the next item, so and/or have no
			// precedence: "A or B and C" becomes Combine(And, Combine(Or, A, B), C). The operator
			// carries over, so an item with no operator before it reuses the last one.
			IFilterNode root = null;
			BooleanOperator nextOperator = BooleanOperator.And;
			while (true) {
				Token t = reader.Peek();
				if (t == null) {
					if (root != null) {
						return root;
					}
					return null;
				}
				// A closing group ends the current (sub)expression.
				if (t.TokenType == TokenType.GroupEnd) {
					// The closing token is left unread for the caller that opened the group. At
					// the top level this stops parsing, and any tokens after it are never read.
					if (root != null) {
						return root;
					}
					return null;
				}
				if (t.TokenType == TokenType.GroupBegin) {
					reader.Read(TokenType.GroupBegin);
					// The group is parsed recursively up to its closing token, which is consumed
					// here, and the subtree is then combined like a single comparison.
					root = Filter.Combine(nextOperator, root, Parse(reader));
					reader.Read(TokenType.GroupEnd);
					continue;
				}
				if (t.TokenType == TokenType.Operator) {
					// Consecutive operators overwrite each other, so "F1=1 and or F2=2" combines
					// with Or.
					if (root == null) {
						throw new ParseException("Invalid filter expression. Filter expressions must not start with an operator.", t);
					}
					t = reader.Read(TokenType.Operator);
					nextOperator = Filter.ParseBooleanOperator(t.Value);
					continue;
				}
				FilterNodeBase leafExp = ReadOperatorNode(reader);
				root = Filter.Combine(nextOperator, root, leafExp);
			}
		}

		/// <summary>
		/// Reads one comparison: a field or function, an operator and, except for the set
		/// operators, a value, field or function on the right.
		/// </summary>
		private static FilterNodeBase ReadOperatorNode(ITokenReader reader) {
			Token leftToken = reader.Read(TokenType.Identifier);
			// An identifier directly followed by an opening group is a function call such as
			// NOW(); otherwise it is a field reference.
			IFilterValue leftValue = reader.Is(TokenType.GroupBegin) ? ParseFunction(reader, leftToken.Value) : ParseField(leftToken.Value);
			Token operatorToken = reader.Read(TokenType.Operator);
			ComparisonOperator op;
			// Only "==" and the set operators are mapped here; "=", "<>", "<", "like" and the rest
			// go through Filter.ParseComparisonOperator.
			switch (operatorToken.Value) {
				case "==":
					op = ComparisonOperator.Equal;
					break;
				case "[]":
					op = ComparisonOperator.EmptySet;
					break;
				case "][":
					op = ComparisonOperator.NotEmptySet;
					break;
				default:
					op = Filter.ParseComparisonOperator(operatorToken.Value);
					break;
			}
			IFilterValue rightValue = null;
			// Set operators take no right operand, e.g. "F4 []", so the leaf's right value stays
			// null.
			if (op != ComparisonOperator.EmptySet && op != ComparisonOperator.NotEmptySet) {
				Token rightToken = reader.Read(TokenType.Identifier, TokenType.Number, TokenType.Text);
				// An identifier followed by an opening group on the right is also a function call.
				if (rightToken.TokenType == TokenType.Identifier && reader.Is(TokenType.GroupBegin)) {
					rightValue = ParseFunction(reader, rightToken.Value);
				}
				else {
					// A quote inside a value is written doubled ('O''Neil'), which reads as two
					// adjacent literals.
					while (rightToken.TokenType == TokenType.Text && reader.Is(TokenType.Text)) {
						rightToken.Value += "'" + reader.Read().Value;
					}
					rightValue = ParseRightValue(rightToken);
				}
			}
			return Filter.Compare(leftValue, op, rightValue);
		}

		private static IFilterValue ParseFunction(ITokenReader reader, string identifier) {
			return FilterValueFunctions.GetFunction(identifier).Parse(identifier, reader);
		}

		internal static FieldIdFilterValue ParseField(string identifier) {
			// Field ids win over names; digits beyond int range make int.Parse throw
			// OverflowException.
			Match fieldMatch = _rexFieldId.Match(identifier);
			if (fieldMatch.Success) {
				return Filter.Field(int.Parse(fieldMatch.Groups[1].Value, NumberStyles.Integer,
						NumberFormatInfo.InvariantInfo));
			}
			return Filter.Field(identifier);
		}

		private static IFilterValue ParseRightValue(Token rightValueToken) {
			IFilterValue result;
			// Unquoted identifiers on the right are field references, not strings, so "F1 = F2"
			// compares two fields.
			if (rightValueToken.TokenType == TokenType.Identifier) {
				Match fieldMatch = _rexFieldId.Match(rightValueToken.Value);
				if (fieldMatch.Success) {
					result = Filter.Field(int.Parse(fieldMatch.Groups[1].Value, NumberStyles.Integer,
							NumberFormatInfo.InvariantInfo));
				}
				else {
					result = Filter.Field(rightValueToken.Value);
				}
			}
			else if (rightValueToken.TokenType == TokenType.Number) {
				int i;
				// Numbers try int first, then double, both with invariant culture, and otherwise
				// stay raw strings. For example, "42" gives int 42, while "3.5" and "99999999999"
				// give doubles.
				if (int.TryParse(rightValueToken.Value, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat, out i)) {
					result = Filter.Value(i);
				}
				else {
					double d;
					if (double.TryParse(rightValueToken.Value, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out d)) {
						result = Filter.Value(d);
					}
					else {
						result = Filter.Value(rightValueToken.Value);
					}
				}
			}
			else {
				// Text literals stay strings even when they hold digits, e.g. '5' becomes "5";
				// BusinessObjectFilter.Compare converts such strings with the field schema when
				// the left value is not a string.
				result = Filter.Value(rightValueToken.Value);
			}
			return result;
		}
	}
}
