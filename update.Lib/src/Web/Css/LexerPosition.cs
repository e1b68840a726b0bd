/*
 * Mutable line and character position used by the lexer, with a copy constructor, in-place Set and
 * Clone for taking snapshots.
 */
namespace update.Lib.Web.Css {
    public sealed class LexerPosition {
        public LexerPosition(LexerPosition position) {
            LineNo = position.LineNo;
            CharPos = position.CharPos;
        }

        public LexerPosition(int lineNo, int charPos) {
            LineNo = lineNo;
            CharPos = charPos;
        }

        public int LineNo { get; set; }

        public int CharPos { get; set; }

        public void Set(LexerPosition other) {
            LineNo = other.LineNo;
            CharPos = other.CharPos;
        }

        /// <summary>
        /// Formats as line:char, for example 3:14.
        /// </summary>
        public override string ToString() {
            return LineNo + ":" + CharPos;
        }

        public LexerPosition Clone() {
            return new LexerPosition(LineNo, CharPos);
        }
    }
}
