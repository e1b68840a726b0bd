/*
 * Serializes CSS as a stream of typed tokens to a TextWriter, deciding the spacing and line breaks
 * between each pair of tokens from the token being written and the one written just before it.
 * Every public Write method funnels into the private Write, which asks IsLinefeedRequired and
 * IsWhitespaceRequired for the separator and updates the indent prefix on each line break. The
 * writer keeps the previous token, its text, the current indent and a beginning-of-line flag as
 * shared state, so output depends on the order of calls. Formatting picks the WhiteSpaced or
 * Indented rule set; any other value adds only the spaces needed between adjacent identifiers or
 * dimensions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace update.Lib.Web.Css {
    public sealed class CssWriter : ICssWriter, IDisposable {
        private readonly TextWriter _writer;
        private bool _isClosed;
        /// <summary>
        /// True right after a line break, so the next token gets the indent prefix instead of a
        /// separating space.
        /// </summary>
        private bool _isBol = true;
        /// <summary>
        /// The previous token and its text drive every spacing and line-break decision; None means
        /// nothing has been written yet.
        /// </summary>
        private WriterToken _lastToken = WriterToken.None;
        private string _lastValue;
        /// <summary>
        /// Stays null until the first indented line, so writing at the start of a line falls
        /// through to the whitespace rules until Indented output opens a rule block.
        /// </summary>
        private string _indentPrefix;

        /// <summary>
        /// The writer takes ownership of the TextWriter: Close and Dispose close it.
        /// </summary>
        public CssWriter(TextWriter writer) {
            if (writer == null)
                throw new ArgumentNullException("writer");
            _writer = writer;
            // One nesting level, added or removed as a whole by UpdateIndent.
            Indent = "   ";
        }

        public CssFormatting Formatting { get; set; }

        public string Indent { get; set; }

        /// <summary>
        /// Delegates to Close, so repeated Dispose calls are harmless.
        /// </summary>
        public void Dispose() {
            Close();
            GC.SuppressFinalize(this);
        }

        public void WriteRuleStart() {
            Write(WriterToken.RuleStart, "{");
        }

        public void WriteIdentifier(string identifier) {
            Write(WriterToken.Identifier, identifier);
        }

        public void WriteRuleEnd() {
            Write(WriterToken.RuleEnd, "}");
        }

        public void WriteAttributeSelectorStart() {
            Write(WriterToken.AttributeSelectorStart, "[");
        }

        public void WriteAttributeSelectorEnd() {
            Write(WriterToken.AttributeSelectorEnd, "]");
        }

        public void WriteOperator(string @operator) {
            Write(WriterToken.Operator, @operator);
        }

        public void WriteSeparator(string separator) {
            Write(WriterToken.Separator, separator);
        }

        /// <summary>
        /// After an identifier a space separator is written first, so an identifier followed by an
        /// expression becomes "name (" and not "name(".
        /// </summary>
        public void WriteExpressionStart() {
            if (_lastToken == WriterToken.Identifier)
                WriteSeparator(" ");
            Write(WriterToken.ExpressionStart, "(");
        }

        public void WriteExpressionEnd() {
            Write(WriterToken.ExpressionEnd, ")");
        }

        /// <summary>
        /// Unlike WriteExpressionStart, adds no space after an identifier, so a function name stays
        /// joined to its argument list, as in "url(".
        /// </summary>
        public void WriteFunctionArgumentStart() {
            Write(WriterToken.ExpressionStart, "(");
        }

        public void WriteFunctionArgumentEnd() {
            Write(WriterToken.ExpressionEnd, ")");
        }

        /// <summary>
        /// A null unit writes the value alone, as "12" instead of "12px".
        /// </summary>
        public void WriteDimension(string value, string unit) {
            Write(WriterToken.Dimension, string.Format("{0}{1}", value, unit ?? string.Empty));
        }

        public void WriteComment(string value) {
            Write(WriterToken.Comment, string.Format("/* {0} */", value));
        }

        public void WriteSingleLineComment(string value) {
            // Ends with CRLF inside the token text, which the line-break state does not track.
            Write(WriterToken.SingleLineComment, string.Format("// {0}\r\n", value));
        }

        /// <summary>
        /// A null value is written as an empty quoted string ''.
        /// </summary>
        public void WriteString(string value) {
            if (value != null) {
                // In strings, single quotes must be escaped by preceding it with a backslash
                value = value.Replace("'", "\\'");

                // In strings, some characters must be escaped using their hexadecimal lower-case unicode value
                StringBuilder output = null;
                // processed counts characters already scanned, so the first escape can copy them
                // unchanged into the builder.
                var processed = 0;
                // Set after an escape of fewer than six hex digits, because a following hex digit
                // or space would be read as part of that escape.
                var followingHexDigit = false;
                foreach (char ch in value) {
                    if (ch >= 0x1000) // Symbol block begins at 0x2000, but chars <= 0x1000 are not in the list
                    {
                        // Need to escape this output...
                        if (output == null) // First time... start building output and copy existing data
                            output = new StringBuilder(value, 0, processed, value.Length + 10);
                        output.Append('\\');
                        // Convert.ToString with base 16 gives lowercase hex, so U+20AC becomes
                        // "\20ac".
                        string hexString = Convert.ToString((int) ch, 16);
                        output.Append(hexString);
                        if (hexString.Length < 6)
                            followingHexDigit = true;
                    } else if (output != null) {
                        if (followingHexDigit) {
                            // Example: U+20AC followed by "1" becomes "\20ac 1"; the inserted
                            // space ends the escape so the "1" stays a literal character.
                            if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f') || ch == ' ')
                                output.Append(' ');
                            followingHexDigit = false;
                        }
                        output.Append(ch);
                    }
                    processed++;
                }
                if (output != null)
                    value = output.ToString();
            }
            Write(WriterToken.String, string.Format("'{0}'", value));
        }

        /// <summary>
        /// Joins the parts as tag, ".class", "#id" in that order and skips null parts; with all
        /// three null an empty identifier is written.
        /// </summary>
        public void WriteSelector(string tag, string @class, string id) {
            var fullName = string.Empty;
            if (tag != null)
                fullName = fullName + tag;
            if (@class != null)
                fullName = fullName + "." + @class;
            if (id != null)
                fullName = fullName + "#" + id;
            Write(WriterToken.Identifier, fullName);
        }

        /// <summary>
        /// Idempotent: the underlying writer is closed only on the first call.
        /// </summary>
        public void Close() {
            if (_isClosed)
                return;
            _isClosed = true;
            _writer.Close();
        }

        /// <summary>
        /// Order matters: the line break and indent change come first, then either the indent or a
        /// single space (never both), then the text, and finally the state used by the next call.
        /// </summary>
        private void Write(WriterToken token, string s) {
            if (IsLinefeedRequired(token)) {
                _writer.WriteLine();
                UpdateIndent(token);
                _isBol = true;
            }

            if (_isBol && _indentPrefix != null)
                _writer.Write(_indentPrefix);
            else if (IsWhitespaceRequired(token, s))
                _writer.Write(" ");
            _writer.Write(s);
            _isBol = false;
            // store state
            _lastToken = token;
            _lastValue = s;
        }

        /// <summary>
        /// Only Indented output breaks lines: after "{" unless the block is empty, after "}", and
        /// after a ";" separator.
        /// </summary>
        private bool IsLinefeedRequired(WriterToken token) {
            if (Formatting != CssFormatting.Indented)
                return false;
            if (_lastToken == WriterToken.RuleStart)
                return token != WriterToken.RuleEnd;
            if (_lastToken == WriterToken.RuleEnd)
                return true;
            if (_lastToken == WriterToken.Separator && _lastValue == ";")
                return true;
            return false;
        }

        /// <summary>
        /// Identifier or dimension followed by identifier or dimension always needs a space ("1px
        /// solid"), except when the next text starts with ":", so "a" followed by ":hover" stays
        /// joined.
        /// </summary>
        private bool IsWhitespaceRequired(WriterToken token, string s) {
            // Check special cases first such as css hacks that do not work without whitespace
            if ((_lastToken == WriterToken.Identifier || _lastToken == WriterToken.Dimension)
                && (token == WriterToken.Identifier || token == WriterToken.Dimension)
                && !s.StartsWith(":", StringComparison.CurrentCulture))
                return true;

            // WhiteSpaced output puts spaces after ",", ":", ";", around operators, inside
            // non-empty braces, and between ")" or "}" and a following identifier.
            if (Formatting == CssFormatting.WhiteSpaced) {
                if (_lastToken == WriterToken.RuleStart) // spacing between properties
                    return token != WriterToken.RuleEnd;
                if (_lastToken == WriterToken.Separator)
                    if (_lastValue == "," || _lastValue == ":" || _lastValue == ";")
                        return true;
                if (_lastToken == WriterToken.Operator)
                    return true;
                if (token == WriterToken.ExpressionStart)
                    return _lastToken == WriterToken.ExpressionEnd;
                if (token == WriterToken.Operator)
                    return true;
                if (token == WriterToken.RuleStart)
                    return true;
                // special handling for browserhack selector!=value
                if (token == WriterToken.String)
                    return _lastToken == WriterToken.Identifier;
                if (token == WriterToken.RuleEnd)
                    return _lastToken != WriterToken.RuleStart;
                if (token == WriterToken.Identifier)
                    return _lastToken == WriterToken.ExpressionEnd || _lastToken == WriterToken.RuleEnd;
            } else if (Formatting == CssFormatting.Indented) {
                // Indented rules match WhiteSpaced minus the spaces inside braces, which line
                // breaks already supply.
                if (_lastToken == WriterToken.Separator)
                    if (_lastValue == "," || _lastValue == ":" || _lastValue == ";")
                        return true;
                if (_lastToken == WriterToken.Operator)
                    return true;
                if (token == WriterToken.ExpressionStart)
                    return _lastToken == WriterToken.ExpressionEnd;
                if (token == WriterToken.Operator)
                    return true;
                if (token == WriterToken.RuleStart)
                    return true;
                if (token == WriterToken.String)
                    return _lastToken == WriterToken.Identifier;
                if (token == WriterToken.Identifier)
                    return _lastToken == WriterToken.ExpressionEnd;
            }
            return false;
        }

        /// <summary>
        /// Runs only when a line break is written. Example with Indent "   ": "a {" then "color"
        /// indents to "   "; the ";" before "}" triggers a break where "}" strips it back to "".
        /// </summary>
        private void UpdateIndent(WriterToken token) {
            if (Formatting != CssFormatting.Indented)
                return;
            if (_lastToken == WriterToken.RuleStart && token != WriterToken.RuleEnd) {
                _indentPrefix = (_indentPrefix ?? string.Empty) + Indent;
            } else if (token == WriterToken.RuleEnd) {
                _indentPrefix = _indentPrefix != null ? _indentPrefix.Substring(0, _indentPrefix.Length - Indent.Length) : null;
            }
        }

        /// <summary>
        /// Comment and SingleLineComment appear in no spacing or line-break rule, so they get no
        /// space of their own.
        /// </summary>
        private enum WriterToken {
            None,
            RuleStart,
            RuleEnd,
            AttributeSelectorStart,
            AttributeSelectorEnd,
            Identifier,
            Operator,
            Separator,
            ExpressionStart,
            ExpressionEnd,
            Dimension,
            String,
            Comment,
            SingleLineComment,
        }
    }
}
