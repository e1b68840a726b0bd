/*
 * Turns characters from a TextReader into JSON tokens for JsonReader. NextToken clears the buffer
 * and runs state functions from a table until one reports a token. The states share the lexer's
 * buffer and a context object that holds the next state, the token to return and the state to
 * resume after an escape. Whitespace between tokens is skipped, String and Number tokens leave
 * their text in StringValue, and the end of input yields End.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Symbols of the JSON grammar: the terminals the <see cref="JsonLexer"/> returns, then the rules
    /// (<see cref="Text"/> and after) that the <see cref="JsonReader"/> expands.
    /// </summary>
    internal enum LexerToken
    {
        None,
        ObjectStart,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Comma,
        Colon,
        String,
        Number,
        True,
        False,
        Null,
        End,
        /// <summary>
        /// The lexer never produces this member; the grammar expects it where a String token serves
        /// as an object key.
        /// </summary>
        PropertyName,
        /// <summary>
        /// JsonReader compares values to treat every member from Text on as a grammar rule and
        /// every earlier member as a terminal, so new terminals must go before Text.
        /// </summary>
        Text,
        Value,
        ObjectRest,
        PairList,
        Pair,
        ArrayRest,
        ValueList
    }

    /// <summary>
    /// Splits a JSON text into <see cref="LexerToken"/>s. A small state machine: each state reads
    /// characters and either names the next state or returns the token it found.
    /// </summary>
    internal sealed class JsonLexer
    {
        /// <summary>
        /// These numbers index _states, so their order must match that array.
        /// </summary>
        private const int Start = 0, InString = 1, InEscape = 2, InNumber = 3, InWord = 4;

        /// <summary>
        /// This is the JSON number form: "-0.5e+3" matches, while "01", "1." and "-" do not.
        /// </summary>
        private static readonly Regex _number = new Regex(@"^-?(0|[1-9][0-9]*)(\.[0-9]+)?([eE][+-]?[0-9]+)?$", RegexOptions.Compiled);

        private static readonly Func<StateMachineContext, bool>[] _states = { StartState, StringState, EscapeState, NumberState, WordState };

        private readonly TextReader _reader;
        private readonly StringBuilder _buffer = new StringBuilder();
        private readonly StateMachineContext _context;

        public JsonLexer(TextReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            _reader = reader;
            // The static state functions reach this lexer's reader and buffer through the context.
            _context = new StateMachineContext { L = this };
        }

        public LexerToken Token { get; private set; }

        public string StringValue { get; private set; }

        /// <summary>
        /// Reads the next token; false at the end of the input.
        /// </summary>
        public bool NextToken()
        {
            // These are cleared for every token, so StringValue is non-null only after a String or
            // Number token.
            _buffer.Length = 0;
            StringValue = null;
            _context.NextState = Start;

            // Each state returns true to carry on with ctx.NextState, and false once Return has
            // stored a token.
            while (_states[_context.NextState](_context))
            {
            }

            Token = _context.Return;
            // After End the reader keeps peeking -1, so later calls return End again.
            return Token != LexerToken.End;
        }

        private static bool StartState(StateMachineContext ctx)
        {
            var lexer = ctx.L;
            int c;

            // Peek leaves the first significant character unread. Consume then reads it for
            // punctuation, while numbers and words read it again in their own states.
            while ((c = lexer._reader.Peek()) >= 0 && char.IsWhiteSpace((char)c))
            {
                lexer._reader.Read();
            }

            switch (c)
            {
                case -1:
                    return Return(ctx, LexerToken.End);
                case '{':
                    return Consume(ctx, LexerToken.ObjectStart);
                case '}':
                    return Consume(ctx, LexerToken.ObjectEnd);
                case '[':
                    return Consume(ctx, LexerToken.ArrayStart);
                case ']':
                    return Consume(ctx, LexerToken.ArrayEnd);
                case ',':
                    return Consume(ctx, LexerToken.Comma);
                case ':':
                    return Consume(ctx, LexerToken.Colon);
                case '"':
                    // The opening quote is consumed here, so StringState starts at the first
                    // content character.
                    lexer._reader.Read();
                    ctx.NextState = InString;
                    return true;
            }

            if (c == '-' || (c >= '0' && c <= '9'))
            {
                ctx.NextState = InNumber;
                return true;
            }

            if (char.IsLetter((char)c))
            {
                ctx.NextState = InWord;
                return true;
            }

            // Any other character, such as '+' or a single quote, starts no token.
            throw new JsonException(c);
        }

        private static bool StringState(StateMachineContext ctx)
        {
            var lexer = ctx.L;
            var c = lexer._reader.Read();

            if (c < 0)
            {
                throw new JsonException("Unexpected end of JSON inside a string.");
            }

            if (c == '"')
            {
                lexer.StringValue = lexer._buffer.ToString();
                return Return(ctx, LexerToken.String);
            }

            if (c == '\\')
            {
                // Only one state is saved, which is enough because escapes occur only inside
                // strings.
                ctx.StateStack = InString;
                ctx.NextState = InEscape;
                return true;
            }

            // JSON requires raw control characters to be escaped.
            if (c < 0x20)
            {
                throw new JsonException(c);
            }

            lexer._buffer.Append((char)c);
            return true;
        }

        private static bool EscapeState(StateMachineContext ctx)
        {
            var lexer = ctx.L;
            var c = lexer._reader.Read();
            char value;

            switch (c)
            {
                case '"':
                case '\\':
                case '/':
                    value = (char)c;
                    break;
                case 'b':
                    value = '\b';
                    break;
                case 'f':
                    value = '\f';
                    break;
                case 'n':
                    value = '\n';
                    break;
                case 'r':
                    value = '\r';
                    break;
                case 't':
                    value = '\t';
                    break;
                case 'u':
                    var hex = new char[4];
                    int code;

                    if (lexer._reader.ReadBlock(hex, 0, 4) != 4
                        || !int.TryParse(new string(hex), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                    {
                        throw new JsonException("Invalid unicode escape in JSON string.");
                    }

                    value = (char)code;
                    break;
                default:
                    throw new JsonException(c);
            }

            lexer._buffer.Append(value);
            ctx.NextState = ctx.StateStack;
            return true;
        }

        private static bool NumberState(StateMachineContext ctx)
        {
            var lexer = ctx.L;
            int c;

            // Any run of these characters is taken whole and then checked, so "1-2" becomes one
            // invalid number rather than two tokens.
            while ((c = lexer._reader.Peek()) >= 0 && "+-0123456789.eE".IndexOf((char)c) >= 0)
            {
                lexer._buffer.Append((char)lexer._reader.Read());
            }

            var text = lexer._buffer.ToString();

            if (!_number.IsMatch(text))
            {
                throw new JsonException(string.Format(CultureInfo.InvariantCulture, "Invalid number '{0}' in input string", text));
            }

            lexer.StringValue = text;
            return Return(ctx, LexerToken.Number);
        }

        private static bool WordState(StateMachineContext ctx)
        {
            var lexer = ctx.L;
            int c;

            // Only letters are taken, so "true1" yields True here and the '1' begins the next
            // token.
            while ((c = lexer._reader.Peek()) >= 0 && char.IsLetter((char)c))
            {
                lexer._buffer.Append((char)lexer._reader.Read());
            }

            switch (lexer._buffer.ToString())
            {
                case "true":
                    return Return(ctx, LexerToken.True);
                case "false":
                    return Return(ctx, LexerToken.False);
                case "null":
                    return Return(ctx, LexerToken.Null);
                default:
                    throw new JsonException(string.Format(CultureInfo.InvariantCulture, "Invalid literal '{0}' in input string", lexer._buffer));
            }
        }

        private static bool Consume(StateMachineContext ctx, LexerToken token)
        {
            // Reads the single-character token that StartState peeked.
            ctx.L._reader.Read();
            return Return(ctx, token);
        }

        private static bool Return(StateMachineContext ctx, LexerToken token)
        {
            ctx.Return = token;
            // Returning false ends the loop in NextToken.
            return false;
        }
    }
}
