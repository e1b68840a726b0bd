using System;
using update.Lib.Contracts.Parse;

namespace update.Lib.Extensions
{
	/// <summary>
	/// <see cref="ITokenReader"/>-related extension methods
	/// </summary>
	public static class TokenReaderExtensions
	{
		/// <summary>
		/// Invokes <paramref name="action"/> for all tokens until <paramref name="predicate" />
		/// returns <c>true</c> for a given token. That token
		/// gets returned back as well.
		/// </summary>
		/// <param name="tokenReader">The token reader</param>
		/// <param name="predicate">The predicate.</param>
		/// <param name="action">The action.</param>
		/// <exception cref="FormatException">The reader reached the end of the expression</exception>
		/// <returns>The token that breaks the loop.</returns>
		public static Token ReadUntil(
			this ITokenReader tokenReader,
			Func<Token, bool> predicate,
			Action<Token> action
		)
		{
			while (true)
			{
				// A null token means the reader has run out, before the predicate ever matched.
				var next = tokenReader.Read();
				if (next == null)
				{
					throw new FormatException("Unexpected end of expression.");
				}

				if (predicate(next))
				{
					return next;
				}

				// The terminating token is returned, not passed to the action.
				action(next);
			}
		}
	}
}
