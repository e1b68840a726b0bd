// Stands in for the product's native CRM core engine: its filter language, evaluated over the records in memory.
// The text is what the CRM layer's filter tree writes: comparisons "F12='x'", "F5<>'#3'" (a catalog code),
// "F7>=F8", "1=1", empty tests "F5()" / "F5[]" and not-empty tests "F5)(" / "F5][", LIKE, AND/OR/NOT, parentheses
// (terms side by side mean AND), the wildcards * and ? in = and <>, DATEPART(x,F), TIMEPART(x,F) and $RegEx(F,'re').
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using update.Crm.Core.Contracts;

    internal sealed class FilterExpression
    {
        private static readonly Regex _tokenPattern = new Regex(
            @"\G\s*(?:(?<s>'(?:[^']|'')*')|(?<o><=|>=|<>|==|\[\]|\]\[|[=<>(),])|(?<w>[\w$.\-]+))\s*", RegexOptions.Compiled);

        private static readonly Regex _fieldPattern = new Regex(@"^F(\d+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly HashSet<FieldDataType> _numericTypes = new HashSet<FieldDataType>
            {
                FieldDataType.Short, FieldDataType.Long, FieldDataType.Float, FieldDataType.Double, FieldDataType.Decimal,
                FieldDataType.Int, FieldDataType.Integer, FieldDataType.LongInteger, FieldDataType.ShortInteger, FieldDataType.Int16,
                FieldDataType.Int32, FieldDataType.Int64, FieldDataType.BigInteger, FieldDataType.Number, FieldDataType.Numeric,
                FieldDataType.Real, FieldDataType.Currency, FieldDataType.Counter, FieldDataType.AutoIncrement, FieldDataType.Id,
                FieldDataType.Rep
            };

        private readonly List<KeyValuePair<char, string>> _tokens = new List<KeyValuePair<char, string>>();
        private readonly InfoArea _area;
        private readonly DataStore _store;
        private readonly string _text;
        private int _position;

        private FilterExpression(string text, InfoArea area, DataStore store)
        {
            _text = text;
            _area = area;
            _store = store;
            int index = 0;
            while (index < text.Length)
            {
                Match match = _tokenPattern.Match(text, index);
                if (!match.Success || match.Length == 0)
                {
                    throw Error("unexpected character at position {0}", index);
                }

                if (match.Groups["s"].Success)
                {
                    string value = match.Groups["s"].Value;
                    _tokens.Add(new KeyValuePair<char, string>('s', value.Substring(1, value.Length - 2).Replace("''", "'")));
                }
                else
                {
                    _tokens.Add(new KeyValuePair<char, string>(match.Groups["o"].Success ? 'o' : 'w', match.Groups["o"].Success ? match.Groups["o"].Value : match.Groups["w"].Value));
                }

                index += match.Length;
            }
        }

        /// <summary>The test a filter text makes of a record of the info area; an empty text lets every record pass.</summary>
        public static Func<Record, bool> Parse(string text, InfoArea area, DataStore store)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return r => true;
            }

            var parser = new FilterExpression(text, area, store);
            Func<Record, bool> result = parser.ParseOr();
            if (parser._position < parser._tokens.Count)
            {
                throw parser.Error("unexpected '{0}'", parser._tokens[parser._position].Value);
            }

            return result;
        }

        public static bool IsNumeric(DataModelFieldDetails field)
        {
            return field != null && _numericTypes.Contains(field.DataType);
        }

        /// <summary>Compares two values: as numbers when asked and both are numbers, else as text ignoring case.</summary>
        public static int Compare(string a, string b, bool numeric)
        {
            double x, y;
            if (numeric && double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                return x.CompareTo(y);
            }

            return string.Compare(a ?? string.Empty, b ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        private Func<Record, bool> ParseOr()
        {
            Func<Record, bool> left = ParseAnd();
            while (Accept("OR"))
            {
                Func<Record, bool> l = left, right = ParseAnd();
                left = r => l(r) || right(r);
            }

            return left;
        }

        private Func<Record, bool> ParseAnd()
        {
            Func<Record, bool> left = ParseNot();
            while (Accept("AND") || StartsTerm())
            {
                Func<Record, bool> l = left, right = ParseNot();
                left = r => l(r) && right(r);
            }

            return left;
        }

        private Func<Record, bool> ParseNot()
        {
            if (Accept("NOT"))
            {
                Func<Record, bool> inner = ParseNot();
                return r => !inner(r);
            }

            if (Accept("("))
            {
                Func<Record, bool> inner = ParseOr();
                Expect(")");
                return inner;
            }

            return ParseComparison();
        }

        private Func<Record, bool> ParseComparison()
        {
            Operand left = ParseOperand();
            if (left.FieldId >= 0 && (Peek(0, "(") && Peek(1, ")") || Peek(0, ")") && Peek(1, "(")))
            {
                bool empty = Peek(0, "(");
                _position += 2;
                return r => (left.Value(r).Length == 0) == empty;
            }

            if (Accept("[]") || Accept("]["))
            {
                bool empty = _tokens[_position - 1].Value == "[]";
                return r => (left.Value(r).Length == 0) == empty;
            }

            string op = Next("an operator").ToUpperInvariant();
            if (op != "=" && op != "==" && op != "<>" && op != "<" && op != ">" && op != "<=" && op != ">=" && op != "LIKE")
            {
                throw Error("'{0}' is not a comparison operator", op);
            }

            Operand right = ParseOperand();
            DataModelFieldDetails field = left.Field ?? right.Field;
            CatalogDef catalog = _store.Catalog(field);
            bool numeric = IsNumeric(field) || left.IsNumber || right.IsNumber && left.FieldId < 0;
            Func<Record, string> a = left.Value, b = right.Value;
            if (field != null && field.DataType == FieldDataType.Boolean)
            {
                // a boolean is compared by its truth: "1", "true", "t" and "Y" are true, anything else (empty too) false
                Func<Record, string> x = a, y = b;
                a = r => Truth(x(r));
                b = r => Truth(y(r));
            }

            if (catalog == null && numeric && right.Literal != null && right.Literal.StartsWith("#", StringComparison.Ordinal))
            {
                // "#n" is the code n, also of a numeric field that holds codes (a format's type)
                string code = right.Literal.Substring(1);
                b = r => code;
            }
            else if (catalog != null && right.Literal != null)
            {
                if (right.Literal.StartsWith("#", StringComparison.Ordinal))
                {
                    string code = right.Literal.Substring(1);
                    b = r => code;
                    numeric = true;
                }
                else
                {
                    // a catalog field is compared by the text of its code
                    a = r => CatalogText(catalog, left.Value(r));
                }
            }

            if (op == "LIKE" || (op == "=" || op == "==" || op == "<>") && right.Literal != null && right.Literal.IndexOfAny(new[] { '*', '?' }) >= 0)
            {
                string pattern = "^" + Regex.Escape(right.Literal).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                if (op == "LIKE")
                {
                    pattern = pattern.Replace("%", ".*").Replace("_", ".");
                }

                var regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                return op == "<>" ? (Func<Record, bool>)(r => !regex.IsMatch(a(r))) : r => regex.IsMatch(a(r));
            }

            switch (op)
            {
                case "=":
                case "==":
                    return r => Compare(a(r), b(r), numeric) == 0;
                case "<>":
                    return r => Compare(a(r), b(r), numeric) != 0;
                case "<":
                    return r => Compare(a(r), b(r), numeric) < 0;
                case ">":
                    return r => Compare(a(r), b(r), numeric) > 0;
                case "<=":
                    return r => Compare(a(r), b(r), numeric) <= 0;
                default:
                    return r => Compare(a(r), b(r), numeric) >= 0;
            }
        }

        internal static string Truth(string value)
        {
            return value == "1" || value.Length > 0 && "true".StartsWith(value, StringComparison.OrdinalIgnoreCase) || string.Equals(value, "Y", StringComparison.OrdinalIgnoreCase) ? "1" : "0";
        }

        private Operand ParseOperand()
        {
            if (_position < _tokens.Count && _tokens[_position].Key == 's')
            {
                string literal = _tokens[_position++].Value;
                return new Operand { Literal = literal, Value = r => literal };
            }

            string word = Next("a field or a value");
            Match field = _fieldPattern.Match(word);
            if (field.Success)
            {
                int fieldId = int.Parse(field.Groups[1].Value, CultureInfo.InvariantCulture);
                return new Operand { FieldId = fieldId, Field = _area.Field(fieldId), Value = r => r.Get(fieldId) };
            }

            if (Accept("("))
            {
                return ParseFunction(word);
            }

            double number;
            return new Operand { Literal = word, Value = r => word, IsNumber = double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number) };
        }

        private Operand ParseFunction(string name)
        {
            var arguments = new List<Operand>();
            while (!Accept(")"))
            {
                if (arguments.Count > 0)
                {
                    Expect(",");
                }

                arguments.Add(ParseOperand());
            }

            string function = name.ToUpperInvariant();
            if ((function == "DATEPART" || function == "TIMEPART") && arguments.Count == 2 && arguments[0].Literal != null)
            {
                string part = arguments[0].Literal.ToUpperInvariant();
                Func<Record, string> value = arguments[1].Value;
                Func<string, int> partOf = function == "DATEPART" ? DatePart(part) : TimePart(part);
                return new Operand { IsNumber = true, Value = r => value(r).Length == 0 ? string.Empty : partOf(value(r)).ToString(CultureInfo.InvariantCulture) };
            }

            if (function == "$REGEX" && arguments.Count == 2 && arguments[1].Literal != null)
            {
                var regex = new Regex(arguments[1].Literal, RegexOptions.IgnoreCase);
                Func<Record, string> value = arguments[0].Value;
                return new Operand { IsNumber = true, Value = r => regex.IsMatch(value(r)) ? "1" : "0" };
            }

            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "The CRM core stand-in does not evaluate the filter function '{0}' (filter '{1}').", name, _text));
        }

        private Func<string, int> DatePart(string part)
        {
            Func<string, DateTime> date = v => DateTime.ParseExact(v.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture);
            switch (part)
            {
                case "D": return v => date(v).Day;
                case "M": return v => date(v).Month;
                case "Y": return v => date(v).Year;
                case "Q": return v => (date(v).Month + 2) / 3;
                case "W": return v => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date(v), CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                case "DW": return v => ((int)date(v).DayOfWeek + 6) % 7 + 1;
                case "E": return v => date(v).DayOfWeek == DayOfWeek.Saturday || date(v).DayOfWeek == DayOfWeek.Sunday ? 1 : 0;
                default: throw Error("date part '{0}' is not supported", part);
            }
        }

        private Func<string, int> TimePart(string part)
        {
            Func<string, int, int> digits = (v, start) => v.Length >= start + 2 ? int.Parse(v.Substring(start, 2), CultureInfo.InvariantCulture) : 0;
            switch (part)
            {
                case "H": return v => digits(v, 0);
                case "M": return v => digits(v, 2);
                case "S": return v => digits(v, 4);
                case "T": return v => v.Length >= 9 ? int.Parse(v.Substring(6, 3), CultureInfo.InvariantCulture) : 0;
                case "P": return v => digits(v, 0) < 12 ? 0 : 1;
                default: throw Error("time part '{0}' is not supported", part);
            }
        }

        private static string CatalogText(CatalogDef catalog, string code)
        {
            CatalogEntry entry = catalog.Entries.FirstOrDefault(e => e.NumericValue.ToString(CultureInfo.InvariantCulture) == code);
            return entry == null ? string.Empty : entry.TextValue;
        }

        private bool StartsTerm()
        {
            if (_position >= _tokens.Count)
            {
                return false;
            }

            var token = _tokens[_position];
            return token.Key == 's' || token.Value == "(" || token.Key == 'w' && !IsWord(token.Value, "OR");
        }

        private bool Peek(int offset, string value)
        {
            return _position + offset < _tokens.Count && IsWord(_tokens[_position + offset].Value, value) && _tokens[_position + offset].Key != 's';
        }

        private bool Accept(string value)
        {
            if (!Peek(0, value))
            {
                return false;
            }

            _position++;
            return true;
        }

        private void Expect(string value)
        {
            if (!Accept(value))
            {
                throw Error("'{0}' expected", value);
            }
        }

        private string Next(string what)
        {
            if (_position >= _tokens.Count || _tokens[_position].Key == 's')
            {
                throw Error("{0} expected", what);
            }

            return _tokens[_position++].Value;
        }

        private static bool IsWord(string token, string value)
        {
            return string.Equals(token, value, StringComparison.OrdinalIgnoreCase);
        }

        private CoreException Error(string format, params object[] args)
        {
            return Errors.Internal("Invalid filter '{0}' on info area {1}: {2}.", _text, _area.InfoAreaId, string.Format(CultureInfo.InvariantCulture, format, args));
        }

        private sealed class Operand
        {
            public int FieldId = -1;
            public DataModelFieldDetails Field;
            public string Literal;
            public bool IsNumber;
            public Func<Record, string> Value;
        }
    }
}
