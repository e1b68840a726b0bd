/*
 * Parses JSON as a pull reader with a table-driven LL(1) parser. A stack of expected grammar
 * symbols starts at Text, and each Read pops symbols, expanding rules by the lexer's one-token
 * lookahead, until a terminal matches and becomes the current Token and Value. Commas and colons
 * are checked but never reported. CreateGrammar builds the table once, and all readers share it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Reads a JSON text token by token. The text is checked against the JSON grammar as it is read:
    /// malformed JSON throws a <see cref="JsonException"/>.
    /// </summary>
    public class JsonReader : IJsonReader
    {
        private static readonly JsonGrammar _grammar = CreateGrammar();

        private readonly JsonLexer _lexer;
        private readonly Stack<LexerToken> _symbols = new Stack<LexerToken>();
        /// <summary>
        /// This is true while the lexer's current token has not yet been matched. Lookahead reads a
        /// new token only after a match has cleared it.
        /// </summary>
        private bool _hasLookahead;

        /// <summary>
        /// A null or empty text gives End as the first lookahead, and Text has no rule for End, so
        /// the first Read throws.
        /// </summary>
        public JsonReader(string json)
            : this(new StringReader(json ?? string.Empty))
        {
        }

        public JsonReader(TextReader reader)
        {
            _lexer = new JsonLexer(reader);
            _symbols.Push(LexerToken.Text);
        }

        public JsonToken Token { get; private set; }

        public object Value { get; private set; }

        public bool EndOfJson { get; private set; }

        /// <summary>
        /// For "[1]", Text becomes Value, which becomes ArrayStart ArrayRest, and ArrayStart is
        /// reported. ArrayRest on Number pushes Value ValueList ArrayEnd, and 1 is reported as Int.
        /// ValueList on ']' pushes nothing, then ArrayEnd is reported. The next call finds the
        /// stack empty and End, and returns false.
        /// </summary>
        public bool Read()
        {
            while (_symbols.Count > 0)
            {
                var symbol = _symbols.Pop();
                var lookahead = Lookahead();

                if (symbol >= LexerToken.Text)
                {
                    LexerToken[] production;
                    var rules = _grammar[(int)symbol];

                    if (!rules.TryGetValue(lookahead, out production))
                    {
                        throw new JsonException(lookahead);
                    }

                    // Symbols are pushed in reverse, so the production's first symbol is popped
                    // next.
                    for (var i = production.Length - 1; i >= 0; i--)
                    {
                        _symbols.Push(production[i]);
                    }

                    continue;
                }

                // A String token in key position satisfies PropertyName, so keys are reported as
                // PropertyName.
                if (symbol != lookahead && !(symbol == LexerToken.PropertyName && lookahead == LexerToken.String))
                {
                    throw new JsonException(lookahead);
                }

                _hasLookahead = false;

                if (symbol == LexerToken.Comma || symbol == LexerToken.Colon)
                {
                    continue;
                }

                SetToken(symbol);
                return true;
            }

            // Once the top-level value is complete, only End may follow, so "{} {}" throws. Later
            // calls return false again, because End stays as the unmatched lookahead.
            if (Lookahead() != LexerToken.End)
            {
                throw new JsonException(_lexer.Token);
            }

            Token = JsonToken.None;
            Value = null;
            EndOfJson = true;
            return false;
        }

        private LexerToken Lookahead()
        {
            if (!_hasLookahead)
            {
                _lexer.NextToken();
                _hasLookahead = true;
            }

            return _lexer.Token;
        }

        private void SetToken(LexerToken symbol)
        {
            Value = null;

            switch (symbol)
            {
                case LexerToken.ObjectStart:
                    Token = JsonToken.ObjectStart;
                    break;
                case LexerToken.ObjectEnd:
                    Token = JsonToken.ObjectEnd;
                    break;
                case LexerToken.ArrayStart:
                    Token = JsonToken.ArrayStart;
                    break;
                case LexerToken.ArrayEnd:
                    Token = JsonToken.ArrayEnd;
                    break;
                case LexerToken.PropertyName:
                    Token = JsonToken.PropertyName;
                    Value = _lexer.StringValue;
                    break;
                case LexerToken.String:
                    Token = JsonToken.String;
                    Value = _lexer.StringValue;
                    break;
                case LexerToken.True:
                case LexerToken.False:
                    Token = JsonToken.Boolean;
                    Value = symbol == LexerToken.True;
                    break;
                case LexerToken.Null:
                    Token = JsonToken.Null;
                    break;
                case LexerToken.Number:
                    SetNumber(_lexer.StringValue);
                    break;
            }
        }

        private void SetNumber(string text)
        {
            int intValue;
            long longValue;

            // Numbers are tried as int, then long, then double. "42" is Int, "3000000000" is Long,
            // and "1.5" or "1e3" is Double, because AllowLeadingSign refuses a point or an
            // exponent.
            if (int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out intValue))
            {
                Token = JsonToken.Int;
                Value = intValue;
            }
            else if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out longValue))
            {
                Token = JsonToken.Long;
                Value = longValue;
            }
            else
            {
                Token = JsonToken.Double;
                Value = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }

        private static JsonGrammar CreateGrammar()
        {
            var grammar = new JsonGrammar();
            var valueStarts = new[] { LexerToken.ObjectStart, LexerToken.ArrayStart, LexerToken.String, LexerToken.Number, LexerToken.True, LexerToken.False, LexerToken.Null };

            // Each AddToken starts the rules of one symbol, and each AddRule pairs a lookahead
            // token with the symbols to push for it. Text gets its rules in the loop below.
            var text = grammar.AddToken(LexerToken.Text);
            var value = grammar.AddToken(LexerToken.Value)
                .AddRule(LexerToken.ObjectStart, LexerToken.ObjectStart, LexerToken.ObjectRest)
                .AddRule(LexerToken.ArrayStart, LexerToken.ArrayStart, LexerToken.ArrayRest);

            foreach (var scalar in new[] { LexerToken.String, LexerToken.Number, LexerToken.True, LexerToken.False, LexerToken.Null })
            {
                value.AddRule(scalar, scalar);
            }

            grammar.AddToken(LexerToken.ObjectRest)
                .AddRule(LexerToken.ObjectEnd, LexerToken.ObjectEnd)
                .AddRule(LexerToken.String, LexerToken.Pair, LexerToken.PairList, LexerToken.ObjectEnd);
            // On '}', PairList expands to nothing, which leaves the ObjectEnd already pushed by
            // ObjectRest to match it.
            grammar.AddToken(LexerToken.PairList)
                .AddRule(LexerToken.Comma, LexerToken.Comma, LexerToken.Pair, LexerToken.PairList)
                .AddRule(LexerToken.ObjectEnd);
            grammar.AddToken(LexerToken.Pair)
                .AddRule(LexerToken.String, LexerToken.PropertyName, LexerToken.Colon, LexerToken.Value);
            var arrayRest = grammar.AddToken(LexerToken.ArrayRest)
                .AddRule(LexerToken.ArrayEnd, LexerToken.ArrayEnd);
            // The same empty expansion on ']' ends an array.
            grammar.AddToken(LexerToken.ValueList)
                .AddRule(LexerToken.Comma, LexerToken.Comma, LexerToken.Value, LexerToken.ValueList)
                .AddRule(LexerToken.ArrayEnd);

            // Text accepts any value start, so a bare scalar such as "42" is a whole document.
            // ArrayRest uses the same starts for a first element.
            foreach (var start in valueStarts)
            {
                text.AddRule(start, LexerToken.Value);
                arrayRest.AddRule(start, LexerToken.Value, LexerToken.ValueList, LexerToken.ArrayEnd);
            }

            return grammar;
        }
    }
}
