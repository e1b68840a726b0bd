using System;
using System.Globalization;
using update.Crm.Contracts.Data;

namespace update.Crm.Data
{
	/// <summary>
	/// Provides utilities on field names known to the query language.
	/// </summary>
	internal static class FieldNames
	{
		private static readonly char[] _charactersRequiringQuotes =
		{
			'-', // Used in expressions such as A-B, which might be considered a single field name. I.e. quotes needed around A.
			' ', // Needed to correctly identify fields names with spaces.
		};

		/// <summary>
		/// Gets a quote character.
		/// </summary>
		public const char QuoteChar = '\'';

		/// <summary>
		/// Returns <c>true</c> if <paramref name="name"/> must be surrounded by <see cref="QuoteChar"/>.
		/// </summary>
		/// <param name="name">A context free symbolic name.</param>
		/// <returns><c>true</c> if <paramref name="name"/> must be quoted in a CRM query and <c>false</c> otherwise.</returns>
		public static bool RequiresQuotes(string name)
		{
			// A null or empty name never needs quotes, so Quoted returns it unchanged.
			if (string.IsNullOrEmpty(name)) return false;
			return name.IndexOfAny(_charactersRequiringQuotes) >= 0;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="field"/> must be surrounded by <see cref="QuoteChar"/>.
		/// </summary>
		/// <param name="field">A field.</param>
		/// <returns><c>true</c> if <paramref name="field"/> must be quoted in a CRM query and <c>false</c> otherwise.</returns>
		public static bool RequiresQuotes(IQueryField field)
		{
			// Fields without a symbolic name, such as plain id fields, are never quoted.
			var namedField = field as INamedField;
			return namedField != null && RequiresQuotes(namedField.FieldName);
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="field"/> must be surrounded by <see cref="QuoteChar"/>.
		/// </summary>
		/// <param name="field">A field.</param>
		/// <returns><c>true</c> if <paramref name="field"/> must be quoted in a CRM query and <c>false</c> otherwise.</returns>
		public static bool RequiresQuotes(IQuerySortField field)
		{
			var namedField = field as INamedField;
			return namedField != null && RequiresQuotes(namedField.FieldName);
		}

		/// <summary>
		/// Returns <paramref name="name"/> surrounded by <see cref="QuoteChar"/> if it requires quotes.
		/// </summary>
		/// <param name="name">A context free symbolic name.</param>
		/// <returns>The name, quoted and escaped if required, otherwise unchanged.</returns>
		public static string Quoted(string name)
		{
			// Names with neither a dash nor a space come back unchanged, even if they contain a
			// quote.
			if (!RequiresQuotes(name)) return name;

			// A quote inside the name is escaped with a backslash before the name is wrapped.
			// Example: A-B'C becomes 'A-B\'C'.
			if (name.IndexOf(QuoteChar) >= 0)
			{
				// We need to escape the quote.
				name = name.Replace(QuoteChar.ToString(CultureInfo.InvariantCulture), "\\" + QuoteChar);
			}

			return QuoteChar + name + QuoteChar;
		}
	}
}
