/*
 * Converts between delimited text and lists of values or key=value pairs, using a configurable
 * separator, an escape character and optional literal start and end markers. The split methods
 * walk the input one position at a time, tracking whether the previous token was an escape and how
 * deeply a literal section is open, and the join methods escape each value before inserting
 * separators. Each instance holds escape sequences derived from the escape character and
 * separator, and the property setters rebuild them. Setters that check IsReadOnly reject changes
 * on the two shared preset instances.
 */
namespace update.Lib {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using update.Lib.Contracts.Annotations;

    /// <summary>
    /// Holds the settings that every split and join method reads; the derived strings in the
    /// private fields stay consistent with _escape and _separator only because the Separator and
    /// EscapeCharacter setters rebuild them.
    /// </summary>
    public class Csv {

        /// <summary>
        /// IsReadOnly is set in the object initializer, which runs after the constructor, so the
        /// constructor's Separator assignment succeeds and later setter calls that check IsReadOnly
        /// throw NotSupportedException.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly Csv CommaSeparated = new Csv(",") { IsReadOnly = true };

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly Csv SemicolonSeparated = new Csv(";") { IsReadOnly = true };

        /// <summary>
        /// Cached sequences derived from _escape and _separator; the defaults match a backslash
        /// escape and a comma separator.
        /// </summary>
        private string _doubleEscape = @"\\";

        private string _escape = @"\";

        private string _escapedEquals = @"\=";

        private string _escapedSeparator = @"\,";

        private string _literalEnd;

        private string _literalStart;

        private string _separator = ",";

        public Csv() { }

        /// <summary>
        /// EscapeCharacter is set after Separator, and its setter rebuilds _escapedSeparator from
        /// the new separator, so every derived string ends up in step.
        /// </summary>
        public Csv(string separator, char escapeCharacter) {
            this.Separator = separator;
            this.EscapeCharacter = escapeCharacter;
        }

        public Csv(string separator) {
            this.Separator = separator;
        }

        public string Separator {
            get { return this._separator; }
            set {
                if (this.IsReadOnly) throw new NotSupportedException("This object is read only.");
                this._separator = value;
                // _doubleEscape depends only on the escape string, so it is left as is here.
                this._escapedSeparator = this._escape + this._separator;
                this._escapedEquals = this._escape + "=";
            }
        }

        public char EscapeCharacter {
            // Always one character, because the setter builds _escape from a single char.
            get { return this._escape[0]; }
            set {
                if (this.IsReadOnly) throw new NotSupportedException("This object is read only.");
                this._escape = value.ToString(CultureInfo.InvariantCulture);
                this._escapedSeparator = this._escape + this._separator;
                this._escapedEquals = this._escape + "=";
                this._doubleEscape = this._escape + this._escape;
            }
        }

        /// <summary>
        /// When null, the split methods skip literal handling; Escape and the join methods never
        /// write markers.
        /// </summary>
        public string LiteralStart {
            get { return this._literalStart; }
            set {
                if (this.IsReadOnly) throw new NotSupportedException("This object is read only.");
                this._literalStart = value;
            }
        }

        public string LiteralEnd {
            get { return this._literalEnd; }
            set {
                if (this.IsReadOnly) throw new NotSupportedException("This object is read only.");
                this._literalEnd = value;
            }
        }

        /// <summary>
        /// Applied by the split methods to each value (and key) as it is emitted, after escapes
        /// have been resolved.
        /// </summary>
        public bool TrimWhiteSpaces { get; set; }

        /// <summary>
        /// The setter is private, so only the static presets become read-only.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// This method will split the given key value pairs into a dictionary.
        /// As per CSV rules, key and value will be separated by an equal character.
        /// If no equal character exists within a pair, the text will be used as key with an empty value.
        /// </summary>
        public IDictionary<string, string> SplitKeyValues(string keysAndValues) {
            return this.SplitKeyValues(new Dictionary<string, string>(), keysAndValues);
        }

        /// <summary>
        /// This method will split the given key value pairs into a dictionary.
        /// As per CSV rules, key and value will be separated by an equal character.
        /// If no equal character exists within a pair, the text will be used as key with an empty value.
        /// </summary>
        public IDictionary<string, string> SplitKeyValues(IDictionary<string, string> dictionary, string keysAndValues) {
            // Null or empty input returns the given dictionary untouched; when a key repeats, the
            // later pair overwrites the earlier one.
            if (string.IsNullOrEmpty(keysAndValues)) return dictionary;
            foreach (var kvp in this.SplitKeyValuesOrdered(keysAndValues)) dictionary[kvp.Key] = kvp.Value;
            return dictionary;
        }

        /// <summary>
        /// This method will split the given key value pairs into an ordered collection.
        /// As per CSV rules, key and value will be separated by an equal character.
        /// If no equal character exists within a pair, the text will be used as key with an empty value.
        /// The method will preserve the order of keys as in <paramref name="keysAndValues" />.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> SplitKeyValuesOrdered(string keysAndValues) {
            // Because this is an iterator, this check and all parsing run only when the result is
            // enumerated, one pair per step.
            if (string.IsNullOrEmpty(keysAndValues)) yield break;

            bool isEscaped = false;
            int currentPos = 0;
            string key = null;
            int posInLiteral = 0;
            StringBuilder currentValue = new StringBuilder(Math.Max(512, keysAndValues.Length));
            // With no unescaped '=' seen, the whole text becomes the key and the value is empty,
            // so "flag" yields ("flag", "").
            Func<string, string, KeyValuePair<string, string>> asPair = (k, v) => {
                                                                            v = this.TrimWhiteSpaces ? v.Trim() : v;
                                                                            if (k == null) return new KeyValuePair<string, string>(v, string.Empty);
                                                                            if (this.TrimWhiteSpaces) k = k.Trim();
                                                                            return new KeyValuePair<string, string>(k, v);
                                                                        };

            while (currentPos < keysAndValues.Length) {
                // Two escapes in a row append one escape. A lone escape before an ordinary
                // character is dropped by the last branch, so "\a" reads as "a".
                if (string.Compare(keysAndValues, currentPos, this._escape, 0, this._escape.Length) == 0) {
                    if (isEscaped) {
                        currentValue.Append(this._escape);
                        isEscaped = false;
                    } else {
                        isEscaped = true;
                    }
                    currentPos += this._escape.Length;
                } else if (string.Compare(keysAndValues, currentPos, this._separator, 0, this._separator.Length) == 0) {
                    // A separator after an escape or inside an open literal stays in the text;
                    // otherwise it ends the pair. For example, "a=1\,2,b" yields ("a", "1,2") and
                    // then ("b", "").
                    if (isEscaped || posInLiteral > 0) {
                        currentValue.Append(this._separator);
                        isEscaped = false;
                    } else {
                        yield return asPair(key, currentValue.ToString());

                        currentValue.Length = 0;
                        key = null;
                    }
                    currentPos += this._separator.Length;
                } else if (this.LiteralEnd != null && (this.LiteralEnd != this.LiteralStart || posInLiteral > 0) && string.Compare(keysAndValues, currentPos, this.LiteralEnd, 0, this.LiteralEnd.Length) == 0) {
                    // When start and end markers differ, an end marker with no open section is
                    // rejected; when they are the same string, this branch only closes an open
                    // section.
                    if (this.LiteralEnd != this.LiteralStart && posInLiteral <= 0)
                        throw new FormatException(string.Format("Unbalanced literal end character '{0}' detected in '{1}'.", this.LiteralEnd, keysAndValues));
                    // With identical start and end markers, a marker with no open section falls
                    // through to the LiteralStart branch instead of reaching this point.
                    posInLiteral--;

                    // The marker stays in the key or value text, and the scan advances by one
                    // character.
                    currentValue.Append(keysAndValues, currentPos, 1);
                    currentPos++;
                    isEscaped = false;
                } else if (this.LiteralStart != null && string.Compare(keysAndValues, currentPos, this.LiteralStart, 0, this.LiteralStart.Length) == 0) {
                    // The start marker is kept in the text, and the nesting depth goes up by one.
                    currentValue.Append(keysAndValues, currentPos, 1);
                    posInLiteral++;
                    currentPos++;
                    isEscaped = false;
                } else if (keysAndValues[currentPos] == '=') {
                    if (isEscaped) {
                        currentValue.Append('=');
                        isEscaped = false;
                    } else if (key != null) {
                        currentValue.Append('=');
                    } else {
                        key = currentValue.ToString();
                        currentValue.Length = 0;
                    }
                    currentPos++;
                } else {
                    currentValue.Append(keysAndValues, currentPos, 1);
                    currentPos++;
                    isEscaped = false;
                }
            }

            // The last pair is always emitted, so "a=1," yields ("a", "1") and then ("", ""). A
            // literal still open at the end causes no error.
            yield return asPair(key, currentValue.ToString());
        }

        [NotNull]
        public string JoinKeyValues(IDictionary<string, string> dictionary) {
            // Both null and empty dictionaries give an empty string, never null.
            if (dictionary == null) return string.Empty;
            if (dictionary.Count <= 0) return string.Empty;

            StringBuilder allKeysAndValuesBuilder = new StringBuilder();
            bool first = true;
            foreach (var keyValue in dictionary) {
                if (first) {
                    first = false;
                } else {
                    allKeysAndValuesBuilder.Append(this.Separator);
                }
                string key = keyValue.Key;
                string value = keyValue.Value;
                // With a null value, the key is written without '=' and without escaping;
                // splitting it back gives the key with an empty value, not null.
                if (value == null) {
                    allKeysAndValuesBuilder.Append(key ?? string.Empty);
                } else {
                    // Key and value are escaped separately, so a separator or '=' inside either
                    // cannot break the pair; an empty value gives "k=".
                    allKeysAndValuesBuilder.Append(string.Format("{0}={1}", this.Escape(key ?? string.Empty), this.Escape(value)));
                }
            }

            return allKeysAndValuesBuilder.ToString();
        }

        /// <summary>
        /// This method will unescape and split the given values into an array.
        /// The CSV field values as input may contain CSV separator characters, which must have been escaped before.
        /// </summary>
        [NotNull]
        public string[] SplitValues(string values) {
            // Only null or empty input gives an empty array; "," gives two empty strings.
            if (string.IsNullOrEmpty(values)) return new string[0];

            bool isEscaped = false;
            bool isAwaitingSeparator = false;
            int currentPos = 0;
            int posInLiteral = 0;
            List<string> resultBuilder = new List<string>();
            StringBuilder currentValue = new StringBuilder(Math.Max(512, values.Length));
            // True when one marker both opens and closes (or only a start marker is set); sections
            // then toggle on and off instead of nesting.
            bool isLiteralBalanced = (this.LiteralEnd == null || this.LiteralEnd == this.LiteralStart);

            while (currentPos < values.Length) {
                // After a literal closes, only whitespace may come before the next separator.
                // Execution then falls through so the separator branch below emits the value.
                if (isAwaitingSeparator) {
                    if (Char.IsWhiteSpace(values[currentPos])) {
                        currentPos++;
                        continue;
                    }
                    if (string.Compare(values, currentPos, this._separator, 0, this._separator.Length, StringComparison.CurrentCulture) != 0)
                        throw new FormatException(string.Format("Unexpected token at position {0} in '{1}'. Expected separator '{2}'.", currentPos, values, this._separator));
                    isAwaitingSeparator = false;
                }
                // Escapes work as in SplitValuesOrdered: a doubled escape gives one escape, and a
                // lone escape before an ordinary character is dropped.
                if (string.Compare(values, currentPos, this._escape, 0, this._escape.Length, StringComparison.CurrentCulture) == 0) {
                    if (isEscaped) {
                        currentValue.Append(this._escape);
                        isEscaped = false;
                    } else {
                        isEscaped = true;
                    }
                    currentPos += this._escape.Length;
                } else if (string.Compare(values, currentPos, this._separator, 0, this._separator.Length, StringComparison.CurrentCulture) == 0) {
                    if (isEscaped || posInLiteral > 0) {
                        currentValue.Append(this._separator);
                        isEscaped = false;
                    } else {
                        resultBuilder.Add(this.TrimWhiteSpaces ? currentValue.ToString().Trim() : currentValue.ToString());

                        currentValue.Length = 0;
                    }
                    currentPos += this._separator.Length;
                } else if (this.LiteralStart != null && string.Compare(values, currentPos, this.LiteralStart, 0, this.LiteralStart.Length, StringComparison.CurrentCulture) == 0) {
                    int startLength = this.LiteralStart.Length;
                    // An escaped marker is kept as plain text and does not open or close a
                    // section.
                    if (isEscaped) {
                        currentValue.Append(values, currentPos, startLength);
                    } else if (isLiteralBalanced) {
                        // A second marker closes the section. The first discards text gathered
                        // before it, and neither marker is kept. Example with '"': "\"a b\" , c"
                        // yields "a b" and " c".
                        if (posInLiteral > 0) {
                            if (--posInLiteral != 0)
                                throw new FormatException(string.Format("Unbalanced literal characters '{0}' detected in '{1}'.", this.LiteralStart, values));
                            isAwaitingSeparator = true;
                        } else {
                            currentValue.Length = 0;

                            posInLiteral++;
                        }
                    } else {
                        // Distinct markers nest: the outermost start clears earlier text, and
                        // inner markers are kept. With '[' and ']', "[a[b]c],d" yields "a[b]c" and
                        // "d".
                        if (posInLiteral > 0) {
                            currentValue.Append(values, currentPos, startLength);
                        } else {
                            currentValue.Length = 0;
                        }
                        posInLiteral++;
                    }
                    currentPos += startLength;
                    isEscaped = false;
                } else if (this.LiteralEnd != null && string.Compare(values, currentPos, this.LiteralEnd, 0, this.LiteralEnd.Length, StringComparison.CurrentCulture) == 0) {
                    int endLength = this.LiteralEnd.Length;
                    if (isEscaped) {
                        currentValue.Append(values, currentPos, endLength);
                    } else {
                        // An end marker with no open section throws; closing the outermost section
                        // waits for a separator, and an inner end is kept as text.
                        if (--posInLiteral < 0) throw new FormatException(string.Format("Unbalanced literal characters '{0}' detected in '{1}'.", this.LiteralEnd, values));
                        if (posInLiteral == 0) isAwaitingSeparator = true;
                        else currentValue.Append(values, currentPos, endLength);
                    }
                    currentPos += endLength;
                    isEscaped = false;
                } else {
                    currentValue.Append(values, currentPos, 1);
                    currentPos++;
                    isEscaped = false;
                }
            }

            // The last value is always added, so a trailing separator gives a trailing empty
            // string. An unclosed literal or a dangling escape at the end raises no error.
            resultBuilder.Add(this.TrimWhiteSpaces ? currentValue.ToString().Trim() : currentValue.ToString());

            return resultBuilder.ToArray();
        }

        public string[] SplitValuesSimple(string values) {
            if (string.IsNullOrEmpty(values)) return new string[0];
            // Splits on the first character of the separator only, with no escape, literal or trim
            // handling, so "a\,b" gives "a\" and "b".
            return values.Split(this._separator[0]);
        }

        /// <summary>
        /// This method will escape and merge the given values into a string.
        /// The CSV field values as input may contain CSV separator characters, which will be escaped
        /// when seen in at least one value. 
        /// </summary>
        public string JoinValues(params string[] values) {
            // Null gives null. A single value is escaped without a separator, so a single null
            // also returns null through Escape.
            if (values == null) return null;
            if (values.Length == 0) return string.Empty;
            if (1 == values.Length) return this.Escape(values[0]);

            StringBuilder result = new StringBuilder();

            for (int i = 0; i < values.Length; i++) {
                if (i > 0) result.Append(this._separator);
                // Each value is escaped on its own. A null entry adds nothing, so ("a", null, "b")
                // gives "a,,b".
                result.Append(this.Escape(values[i]));
            }

            return result.ToString();
        }

        public void AppendValue(StringBuilder valuesBuilder, string value) {
            if (valuesBuilder == null) throw new ArgumentNullException("valuesBuilder");
            // A separator is added only when the builder is non-empty, so a leading null or empty
            // value leaves no trace: appending null and then "x" gives "x", not ",x".
            if (0 < valuesBuilder.Length) valuesBuilder.Append(this._separator);
            if (value == null) return;
            valuesBuilder.Append(this.Escape(value));
        }

        /// <summary>
        /// This method will unescape a string.
        /// </summary>
        public string Unescape(string escaped) {
            if (escaped == null) return null;
            // Text without any escape character is returned as the same instance.
            if (escaped.IndexOf(this._escape, StringComparison.Ordinal) < 0) return escaped;
            string result = escaped;
            // Escaped separators and escaped '=' are restored before doubled escapes are
            // collapsed; for example, "a\,b\=c" becomes "a,b=c".
            if (result.IndexOf(this._escapedSeparator, StringComparison.Ordinal) >= 0) result = result.Replace(this._escapedSeparator, this._separator);
            if (result.IndexOf(this._escapedEquals, StringComparison.Ordinal) >= 0) result = result.Replace(this._escapedEquals, "=");
            if (result.IndexOf(this._doubleEscape, StringComparison.Ordinal) >= 0) result = result.Replace(this._doubleEscape, this._escape);
            return result;
        }

        /// <summary>
        /// This method will escape a string.
        /// </summary>
        public string Escape(string unescaped) {
            if (string.IsNullOrEmpty(unescaped)) return unescaped;

            // Escapes are doubled first so that the escapes inserted next for separators and '='
            // are not doubled too; "a\b,c" becomes "a\\b\,c". Null or empty input is returned
            // unchanged.
            if (unescaped.IndexOf(this._escape, StringComparison.Ordinal) >= 0) unescaped = unescaped.Replace(this._escape, this._doubleEscape);
            if (unescaped.IndexOf(this._separator, StringComparison.Ordinal) >= 0) unescaped = unescaped.Replace(this._separator, this._escapedSeparator);
            if (unescaped.IndexOf("=", StringComparison.Ordinal) >= 0) unescaped = unescaped.Replace("=", this._escapedEquals);
            return unescaped;
        }

    }
}
