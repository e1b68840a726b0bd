/*
 * Adds or strips backslashes before Markdown punctuation. When nothing needs escaping, Escape
 * returns the input instance itself and allocates nothing. Unescape always builds a new string.
 */
namespace update.Lib {
	using System.Text;

	public static class MarkdownTools {
		public static string Escape(string value) {
			if (string.IsNullOrEmpty(value)) {
				return value;
			}
			int length = value.Length;
			int batchLength = 0;
			StringBuilder builder = null;
			// batchLength counts the plain characters since the last special one. They are copied
			// in a single Append when the next special character or the end of the input is
			// reached.
			for (int index = 0; index < length; index++) {
				char c = value[index];
				switch (c) {
					case '!':
					case '#':
					case '(':
					case ')':
					case '*':
					case '+':
					case '-':
					case '.':
					case '[':
					case '\\':
					case ']':
					case '_':
					case '`':
					case '{':
					case '}':
						if (builder == null) {
							// The first special character seeds the builder with all the text
							// before it, with capacity for double the length; "a.b" becomes
							// "a\.b".
							builder = new StringBuilder(value, 0, index, length * 2);
						} else if (batchLength > 0) {
							builder.Append(value, index - batchLength, batchLength);
						}
						batchLength = 0;
						builder.Append("\\");
						builder.Append(c);
						continue;
				}
				batchLength++;
			}
			if (builder != null && batchLength > 0) {
				// Flushes the plain characters that follow the last special one.
				builder.Append(value, value.Length - batchLength, batchLength);
			}
			if (builder == null) {
				return value;
			}
			return builder.ToString();
		}

		public static string Unescape(string value) {
			if (string.IsNullOrEmpty(value)) {
				return value;
			}
			int length = value.Length;
			StringBuilder builder = new StringBuilder(value.Length);
			bool escaping = false;
			for (int index = 0; index < length; index++) {
				char c = value[index];
				// A lone backslash only marks an escape, and a doubled backslash produces a single
				// one.
				switch (c) {
					case '\\':
						if (escaping) {
							builder.Append(c);
							escaping = false;
						} else {
							escaping = true;
						}
						continue;

					case '!':
					case '#':
					case '(':
					case ')':
					case '*':
					case '+':
					case '-':
					case '.':
					case '[':
					case ']':
					case '_':
					case '`':
					case '{':
					case '}':
						// A listed character is kept as is, so an escaping backslash in front of
						// it is dropped: "\." becomes ".".
						builder.Append(c);
						escaping = false;
						continue;
				}
				// For any other character the pending backslash is restored, so "\a" stays "\a". A
				// lone backslash at the very end is dropped, because escaping is still set when
				// the loop ends.
				if (escaping) {
					builder.Append('\\');
					escaping = false;
				}
				builder.Append(c);
			}
			return builder.ToString();
		}
	}
}
