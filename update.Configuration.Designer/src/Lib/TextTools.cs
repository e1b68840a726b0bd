/*
 * Counts words, where a word is a maximal run of non-whitespace characters. GetWordCount counts
 * every run. GetRealWordCount counts only runs that contain a letter and no '%'.
 * GetEmptyStringCount returns 1 for null, empty or whitespace-only text and 0 otherwise.
 */
using System;

namespace update.Configuration.Designer.Lib
{
	public static class TextTools
	{
		public static int GetWordCount(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}

			int i = 0;
			int n = 0;
			int textLength = text.Length;

			while (i < textLength)
			{
				while (i < textLength && char.IsWhiteSpace(text[i]))
				{
					++i;
				}

				if (i >= textLength)
				{
					break;
				}

				++n;

				// The i++ in the condition also consumes the whitespace that ends the word. This
				// is harmless because the next pass skips whitespace anyway: "ab  cd" gives 2.
				while (i < textLength && !char.IsWhiteSpace(text[i++]))
				{
				}
			}

			return n;
		}

		public static int GetEmptyStringCount(string text)
		{
			return string.IsNullOrWhiteSpace(text) ? 1 : 0;
		}

		public static int GetRealWordCount(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}

			int i = 0;
			int n = 0;
			int textLength = text.Length;

			while (i < textLength)
			{
				while (i < textLength && char.IsWhiteSpace(text[i]))
				{
					++i;
				}

				if (i >= textLength)
				{
					break;
				}

				bool hasPercent = false;
				bool hasLetters = false;

				while (i < textLength)
				{
					char c = text[i++];

					if (char.IsWhiteSpace(c))
					{
						break;
					}

					if (c == '%')
					{
						hasPercent = true;
						continue;
					}

					if (!char.IsLetter(c))
					{
						continue;
					}

					hasLetters = true;
				}

				// "50" and "%s" are skipped (no letter, and a percent sign), while "abc1" and "x."
				// count: "Pay 50 %s now" gives 2.
				if (hasLetters && !hasPercent)
				{
					++n;
				}
			}

			return n;
		}
	}
}
