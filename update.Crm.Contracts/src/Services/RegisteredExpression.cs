using System;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// An expression with a matcher and an evaluator; it defaults to the Display evaluation policy.
	/// </summary>
	public class RegisteredExpression
	{
		public RegisteredExpression()
		{
			EvaluationPolicy = ExpressionEvaluationPolicies.Display;
		}

		public string Name { get; set; }

		/// <summary>
		/// The matcher returns the number of characters it consumed, or -1 when there is no match.
		/// </summary>
		public Func<string, int> Matcher { get; set; }

		public ExpressionEvaluateHandler Evaluator { get; set; }

		public string Description { get; set; }

		public string DisplayValue { get; set; }

		public object DefaultValue { get; set; }

		/// <summary>
		/// If <see cref="DefaultValue"/> is a field of <see cref="Entity"/> 
		/// this field header must be passed here
		/// </summary>
		public FieldUid DefaultField { get; set; }

		public ExpressionEvaluationPolicies EvaluationPolicy { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this expression is a flag expression. A flag in the Flags
		/// constructor <see cref="ExpressionConverter.ExpressionConverter(ExpressionConverterCapabilities,ExpressionConverterModifiers,ExpressionConverterFlags,string)"/>
		/// accepts a flag expression.
		/// </summary>
		public bool IsFlag { get; set; }

		public override string ToString()
		{
			// Falls back to the description, then to the type name, when Name is null.
			return Name ?? Description ?? base.ToString();
		}

		/// <summary>
		/// Creator for end of word matcher
		/// </summary>
		public static Func<string, int> CreateEndOfWordMatcher(string match)
		{
			// Consumes only the prefix; for example, match "ab" on "abc" gives 2.
			return s => s.StartsWith(match, StringComparison.CurrentCulture) ? match.Length : -1;
		}

		/// <summary>
		/// Creator for end of string matcher
		/// </summary>
		public static Func<string, int> CreateEndOfStringMatcher(string match)
		{
			// Consumes the whole input; for example, match "ab" on "abc" gives 3.
			return s => s.StartsWith(match, StringComparison.CurrentCulture) ? s.Length : -1;
		}
	}
}
