/*
 * Holds one lexer token: its type, optional text, and start and end positions, with a readable
 * ToString for diagnostics.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Lib.Web.Css {
    public class CssLexerToken {
        public LexerPosition Start { get; set; }

        public LexerPosition End { get; set; }

        public string Value { get; set; }

        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public LexerTokenType Type { get; set; }

        public override string ToString() {
            var v = Type.ToString();

            if (Start != null && End != null) {
                // Reference comparison, since LexerPosition does not override equality; two
                // distinct positions both at 1:4 print as [1:4-1:4].
                if (Start == End) {
                    v += " [" + Start + "]";
                }
                else {
                    v += " [" + Start + "-" + End + "]";
                }
            }
            
            if (Value != null) {
                v += " = <" + Value + ">";
            }

            return v;
        }

        /// <summary>
        /// True for the four comment-related token types, including the start and end markers of
        /// multi-line comments.
        /// </summary>
        public bool IsComment =>
            Type == LexerTokenType.MultiLineCommentStart || 
            Type == LexerTokenType.MultiLineCommentEnd || 
            Type == LexerTokenType.Comment ||
            Type == LexerTokenType.SingleLineCommentStart;
    }
}
