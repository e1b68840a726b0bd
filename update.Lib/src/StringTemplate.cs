/*
 * Fills a text template from data: each {key} placeholder is replaced by a value from a pluggable
 * getter, and separators, bracketed groups and {?} spans are dropped when their placeholders come
 * out empty. Format walks the template one character at a time through a private Formatter. The
 * Formatter writes straight into a StringBuilder and remembers start offsets for pending
 * whitespace, an open group and an open {?} span, so it can cut the builder back to an offset once
 * that content proves empty. After the walk, trailing separators are stripped when TrimEnd is set.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using update.Lib.Contracts.Annotations;

namespace update.Lib 
{
    public class StringTemplate
    {
        /// <summary>
        /// Holds the single-pass state for one Format call. It is not reusable, because it consumes
        /// the shared enumerator and keeps per-run offsets.
        /// </summary>
        class Formatter
        {
            public Formatter([NotNull] StringBuilder writer, [NotNull] CharEnumerator reader, [NotNull] Func<string, string> getter)
            {
                _writer = writer;
                _reader = reader;
                _getter = getter;
            }

            /// <summary>
            /// Stops early when a placeholder reaches the end of input, because Placeholder clears
            /// _more.
            /// </summary>
            public void Execute()
            {
                while (_more && _reader.MoveNext())
                    Process(_reader.Current);

                // Closes a group left open at end of input without writing a closing bracket, then
                // settles any open {?} span.
                EndGroup(char.MinValue);
                EndIf();
            }

            void Process(char c)
            {
                switch (c)
                {
                    case '(':
                    case '[':
                        StartGroup(c);
                        break;

                    case ')':
                    case ']':
                        EndGroup(c);
                        break;

                    case '{':
                        Placeholder();
                        break;

                    default:
                        if (IsWhiteSpaceOrDelimiter(c))
                        {
                            StartWhitespace();
                            // Collapses a run of the same separator into one, so two spaces become
                            // one; ", " is kept because the two characters differ.
                            if (_writer.Length <= 0 || _writer[_writer.Length - 1] != c)
                                _writer.Append(c);
                        }
                        else
                        {
                            EndWhitespace();
                            // A literal ends any pending whitespace, keeping it unless the
                            // previous token was empty.
                            _state = 'L';

                            // if we have a non-empty span and we hit a literal, end the if-Span, so it does not swallow literals into the group
                            if (_ifSpanStart >= 0  && _ifSpanTokens > 0)
                                EndIf();
                            _writer.Append(c);
                        }

                        break;
                }
            }

            void StartGroup(char c)
            {
                // set _writer.Length = _whiteSpaceStart so we skip spaces, if the group is empty 
                if (_whiteSpaceStart >= 0 && _state == 'T' && _lastTokenWasEmpty)
                    EndWhitespace(true);

                // Only one group offset is tracked, so a new opening bracket replaces the previous
                // group's start.
                _groupStart = _writer.Length;
                _groupTokens = 0;
                _groupNonEmptyTokens = 0;
                _state = (char) 0;
                _lastTokenWasEmpty = true;
                _writer.Append(c);
            }

            void EndGroup(char c)
            {
                // A closing bracket with no open group is discarded and not written.
                if (_groupStart < 0)
                    return;

                // A group with placeholders that all came out empty is removed along with its
                // opening bracket. A group with no placeholders, such as "(abc)", is kept.
                if (_groupTokens > 0 && _groupNonEmptyTokens <= 0)
                {
                    _writer.Length = _groupStart; // rollback
                    _groupStart = -1;
                }
                else
                {
                    _groupStart = -1;
                    if (c != char.MinValue)
                        _writer.Append(c);
                }

                _state = (char) 0; // reset everything (include white-space)
                _lastTokenWasEmpty = true;
            }

            /// <summary>
            /// Reads the key up to '}'. A value is appended only when non-empty, and the whitespace
            /// before it is kept or cut depending on whether the neighbouring token was empty.
            /// </summary>
            void Placeholder()
            {
                if (_groupStart >= 0)
                    ++_groupTokens;

                string key = string.Empty;
                // read until }
                _more = _reader.MoveNext();
                if (_more)
                {
                    var c = _reader.Current;
                    while (_more && c != '}')
                    {
                        key += c;
                        _more = _reader.MoveNext();
                        if (_more)
                            c = _reader.Current;
                    }
                }

                // An unterminated placeholder writes its key text without the '{', and the outer
                // loop then stops.
                if (!_more)
                {
                    _writer.Append(key);
                    return;
                }

                // {?} closes the previous optional span and opens a new one at the current output
                // position.
                if (key == "?")
                {
                    EndIf();
                    StartIf();
                    return;
                }

                if (_ifSpanStart >= 0)
                    ++_ifSpanTokens;

                string s = _getter(key);
                // Trace of "{0} {1} {2}" with ["a", null, "c"]: "a" is written, then the space,
                // then the empty {1} cuts the output back to "a". The next space and "c" give "a
                // c".
                if (!string.IsNullOrEmpty(s))
                {
                    EndWhitespace();
                    if (_groupStart >= 0)
                        ++_groupNonEmptyTokens;
                    if (_ifSpanStart >= 0)
                        ++_ifSpanNonEmptyTokens;
                    _writer.Append(s);
                    
                    _lastTokenWasEmpty = false;
                }
                else if (_state == 'T')
                {
                    // empty token, ready to rollback
                    EndWhitespace(true);
                }
                else
                {
                    // The state is not 'T' here, so the default keeps the pending whitespace; the
                    // empty flag lets the next separator be cut.
                    EndWhitespace();
                    _lastTokenWasEmpty = true;
                }

                _state = 'T';
            }

            /// <summary>
            /// Trace of "{0}{?}, tel {1}" with ["x", null]: the span starts after "x". ", tel " is
            /// written, and {1} is counted but empty. At the end, EndIf cuts the output back to
            /// "x".
            /// </summary>
            void StartIf()
            {
                _ifSpanStart = _writer.Length;
                _ifSpanTokens = 0;
                _ifSpanNonEmptyTokens = 0;
            }

            void EndIf()
            {
                if (_ifSpanStart < 0)
                    return;

                // A span is removed only when none of its placeholders produced text.
                if (_ifSpanNonEmptyTokens <= 0 && _writer.Length > _ifSpanStart)
                    _writer.Length = _ifSpanStart; // rollback
                _ifSpanStart = -1;

                // Forgets a whitespace offset that now lies past the truncated end.
                if (_whiteSpaceStart >= 0 && _whiteSpaceStart >= _writer.Length)
                    _whiteSpaceStart = -1;
            }

            void StartWhitespace()
            {
                // only remember the first whitespace character 
                if (_whiteSpaceStart >= 0)
                    return;
                _whiteSpaceStart = _writer.Length;
            }

            void EndWhitespace(bool? rollback = null)
            {
                if (_whiteSpaceStart < 0)
                    return;

                // With no explicit choice, whitespace is dropped only when the last thing written
                // was a placeholder and that placeholder was empty.
                bool rb = rollback.HasValue ? rollback.Value : _state == 'T' && _lastTokenWasEmpty;

                // previous token was empty so we can ignore the white-space 
                if (rb)
                    _writer.Length = _whiteSpaceStart;
                _whiteSpaceStart = -1;
            }

            private readonly StringBuilder _writer;
            private readonly Func<string, string> _getter;
            private readonly CharEnumerator _reader;
            
            private int _groupNonEmptyTokens;
            private int _groupTokens;
            private int _ifSpanNonEmptyTokens;
            private int _ifSpanTokens;
            /// <summary>
            /// The values used are 0 for nothing yet or just after a group boundary, 'L' after a
            /// literal and 'T' after a placeholder.
            /// </summary>
            private char _state;
            /// <summary>
            /// -1 means no open group; the same convention is used for _ifSpanStart.
            /// </summary>
            private int _groupStart = -1;
            private int _ifSpanStart = -1;
            private bool _lastTokenWasEmpty = true;

            /// <summary>
            /// Cleared when a placeholder reads past the end of the template.
            /// </summary>
            private bool _more = true;
            private int _whiteSpaceStart = -1; // -1 = no whitespace
        }

        static Regex _rexTrailingSeparators;

        readonly string _template;

        public StringTemplate([NotNull] string template)
        {
            if (template == null) 
                throw new ArgumentNullException("template");
            _template = template;

            DataGetter = DefaultDataGetter;
            TrimStart = true;
            TrimEnd = true;
        }

        static Regex RexTrailingSeparators
        {
            // Matches the run of spaces, tabs, line breaks, commas, semicolons and hyphens at the
            // end. The slash characters that Process treats as delimiters are not in the set. The
            // Regex is built on first use and shared by all instances.
            get { return _rexTrailingSeparators ?? (_rexTrailingSeparators = new Regex(@"[ \t\r\n,;\-]+$", RegexOptions.None)); }
        }

        public string Template { get { return _template; } }

        public object Data { get; set; }

        public bool TrimStart { get; set; }

        public bool TrimEnd { get; set; }

        public Func<object, string, string> DataGetter { get; set; }
        
        public static string Format(string template, object data)
        {
            // Uses the default getter and trimming settings.
            return new StringTemplate(template) {Data = data}.Format();
        }

        public string Format()
        {
            var sb = new StringBuilder();
            var reader = _template.GetEnumerator();
            // Reads Data and DataGetter when each placeholder is resolved, not when the formatter
            // is created.
            var formatter = new Formatter(sb, reader, s => DataGetter(Data, s));
            formatter.Execute();

            string result = sb.ToString();
            // Only trailing separators are removed here; leading ones stay in the result.
            if (TrimEnd)
                result = TrimInternal(result);
            return result;
        }

        /// <summary>
        /// Override to change how the end of the output is trimmed.
        /// </summary>
        protected virtual string TrimInternal(string result)
        {
            return RexTrailingSeparators.Replace(result, string.Empty);
        }

        static bool IsWhiteSpaceOrDelimiter(char c)
        {
            // These characters are the separators that can be collapsed or cut around empty
            // placeholders.
            return char.IsWhiteSpace(c) || c == ';' || c == '/' || c == '\\' || c == '-' || c == ',';
        }

        /// <summary>
        /// Keys must be integer indexes into an IList, so "{1}" with ["a", "b"] gives "b".
        /// Non-numeric keys, out-of-range indexes, null elements and null data all give null, which
        /// the formatter treats as empty.
        /// </summary>
        public static string DefaultDataGetter(object data, string key)
        {
            if (data == null)
                return null;

            string value = null;
            int i;
            if (int.TryParse(key, out i))
            {
                var list = data as IList;
                if (list != null && i >= 0 && i < list.Count)
                {
                    var v = list[i];
                    if (v != null)
                        value = v.ToString();
                }
            }
            return value;
        }
    }
} 
