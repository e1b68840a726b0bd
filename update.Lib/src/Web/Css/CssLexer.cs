/*
 * Splits CSS-like text, including extras such as '&' parent selectors, '//' comments and '!name'
 * words, into typed tokens using a small state machine. NextToken looks up the handler for the
 * current state in a static table and runs it. Each handler reads characters from a pushback
 * reader and appends them to a shared value buffer. EnqueueToken turns that buffer into a token
 * with start and end positions and then clears it. Handlers only record the next state through
 * EnterState, and NextToken applies it after the handler returns; one handler call can queue
 * several tokens, which later calls hand out before reading more input, and a handler returning
 * false makes NextToken throw a CssException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Web.Css
{
    /// <summary>
    /// Instances are stateful and only read forward: each NextToken call continues from where the
    /// previous one stopped on the single reader given to the constructor.
    /// </summary>
    public class CssLexer
    {
        /// <summary>
        /// Highest state number; the handler table has one extra slot because states start at 1 and
        /// slot 0 stays empty.
        /// </summary>
        private const int NumberOfStates = 12;

        /// <summary>
        /// State ids index directly into _stateHandlers, so their values must stay within
        /// 1..NumberOfStates and match the order of the lambdas in the static constructor.
        /// </summary>
        private static class States
        {
            public const int Main = 1;
            public const int NegativeNumber = 2;
            public const int Number = 3;
            public const int String = 4;
            public const int CommentStart = 5;
            public const int SingleLineComment = 6;
            public const int MultiLineComment = 7;
            public const int Identifier = 8;
            public const int Variable = 9;
            public const int Operator = 10;
            public const int Unit = 11;
            public const int Url = 12;
        }

        /// <summary>
        /// Each handler consumes input for one state. It returns false only when the input cannot
        /// be tokenized there; true means it queued tokens, scheduled a new state, or hit the end
        /// of input.
        /// </summary>
        private delegate bool StateHandler(CssLexer lexer);

        private static readonly StateHandler[] _stateHandlers;
        /// <summary>
        /// Used as a case-insensitive set of colour names taken from the HtmlColors enum; the bool
        /// values are always true and only ContainsKey is consulted.
        /// </summary>
        private static readonly IDictionary<string, bool> _htmlColors;

        /// <summary>
        /// Only its NextState is used here: handlers write it through EnterState, and NextToken
        /// copies it into _state after each handler call.
        /// </summary>
        private readonly StateMachineContext _context;
        private readonly LexerInputReader _reader;
        /// <summary>
        /// Tokens produced but not yet returned. A single handler call can queue several, for
        /// example a closed multi-line comment queues Comment and then MultiLineCommentEnd.
        /// </summary>
        private readonly Queue<CssLexerToken> _tokens = new Queue<CssLexerToken>();
        /// <summary>
        /// Text of the token being built; every WriteValue appends to it and every EnqueueToken
        /// snapshots it and then empties it.
        /// </summary>
        private readonly StringBuilder _value;
        /// <summary>
        /// Last input appended to _value, which gives the end position of the next token; null
        /// while the buffer is empty.
        /// </summary>
        private LexerInput _lastInputInValue;
        private bool _isLenient = true;
        private int _state;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static CssLexer()
        {
            // Entry N must be the handler for state N, following the States constants; index 0 is
            // unused.
            _stateHandlers = new StateHandler[NumberOfStates + 1]
                             {
                                 null,
                                 ctx => ctx.StateMain(),
                                 ctx => ctx.StateNegativeNumber(),
                                 ctx => ctx.StateNumber(),
                                 ctx => ctx.StateString(),
                                 ctx => ctx.StateCommentStart(),
                                 ctx => ctx.StateSingleLineComment(),
                                 ctx => ctx.StateMultiLineComment(),
                                 ctx => ctx.StateIdentifier(),
                                 ctx => ctx.StateVariable(),
                                 ctx => ctx.StateOperator(),
                                 ctx => ctx.StateUnit(),
                                 ctx => ctx.StateUri()
                             };

            // The ignore-case comparer means an identifier matches a colour name regardless of
            // letter case.
            _htmlColors = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (string color in Enum.GetNames(typeof (HtmlColors)))
                _htmlColors.Add(color, true);
        }

        /// <summary>
        /// Starts in the Main state with an empty value. The reader is wrapped so characters can be
        /// pushed back and their line and column tracked from 1,1.
        /// </summary>
        public CssLexer(TextReader reader)
        {
            _value = new StringBuilder(128);
            _state = States.Main;

            _reader = new LexerInputReader(reader);
            _context = new StateMachineContext();
        }

        /// <summary>
        /// When true, tokens whose IsComment is set are dropped in EnqueueToken instead of being
        /// queued; they still consume input.
        /// </summary>
        public bool SkipComments { get; set; }

        /// <summary>
        /// Lenient by default. When false, Warning throws instead of reporting, and StateUnit fails
        /// on a character right after a unit that is neither a letter, whitespace nor a separator.
        /// </summary>
        public bool IsLenient
        {
            get { return _isLenient; }
            set { _isLenient = value; }
        }

        /// <summary>
        /// Last token returned by NextToken, or null once the input is exhausted without producing
        /// a token.
        /// </summary>
        [CanBeNull]
        public CssLexerToken Token { get; private set; }

        public bool InComment
        {
            get { return _state == States.MultiLineComment; }
            set
            {
                if (value)
                    _state = States.MultiLineComment;
            }
        }

        public string Uri { get; set; }
        /// <summary>
        /// Receives location-prefixed warnings in lenient mode; when it is null, those warnings are
        /// dropped.
        /// </summary>
        public Action<string> WarningAction { get; set; }

        /// <summary>
        /// Becomes true once the underlying reader has returned -1, and is never reset.
        /// </summary>
        public bool EndOfInput { get { return _reader.EndOfInput; } }

        /// <summary>
        /// Returns one token per call, or null when input runs out without producing one. An
        /// already queued token is returned first without touching input. Otherwise handlers run in
        /// a loop until one queues a token, and the state switch is applied before returning so the
        /// next call resumes in the right state.
        /// </summary>
        public CssLexerToken NextToken()
        {
            // Reset first, so that exhausted input returns null rather than the previous token.
            Token = null;

            if (_tokens.Count > 0)
                return Token = _tokens.Dequeue();

            // After a normal return, _state already equals NextState, so any leftover text is
            // discarded. After InComment forces a different state, the buffer is kept.
            if (_state == _context.NextState)
                ClearValue();

            while (!_reader.EndOfInput)
            {
                // False means the current character cannot start or continue the state's token.
                // Most handlers push it back first, so the peek below reports it; a null peek
                // means the input ended in the middle of a token.
                if (!_stateHandlers[_state].Invoke(this))
                {
                    LexerInput c = _reader.Peek();

                    if (c == null)
                        throw new CssException(String.Format(CultureInfo.InvariantCulture,
                                                             "{0}: Unexpected end of input.",
                                                             this.GetLocationString()));

                    throw new CssException(String.Format(CultureInfo.InvariantCulture,
                                                         "{0}: Unexpected character '{1}'.",
                                                         this.GetLocationString(),
                                                         c.Char));
                }

                // Stops at the first produced token; the remaining queued ones are handed out by
                // later calls before any more input is read.
                if (_tokens.Count > 0)
                {
                    _state = _context.NextState;
                    return Token = _tokens.Dequeue();
                }

                // No token yet, for example when whitespace was skipped or a state only
                // redirected, so move to the scheduled state and keep going.
                _state = _context.NextState;
            }

            // Reached only when the reader hit end of input with nothing queued, so Token is still
            // null here.
            return Token;
        }

        /// <summary>
        /// Dispatches on the first non-whitespace character. Multi-character tokens are pushed back
        /// and handed to a dedicated state that reads them again, while single-character
        /// punctuation is emitted here directly. Returns true at end of input and false for a
        /// character that nothing can start.
        /// </summary>
        private bool StateMain()
        {
            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                int cc = current.Char;

                //
                // skip white space
                //

                if (IsWhitespace(cc))
                    continue;

                //
                // string literals
                //

                if (cc == '"' || cc == '\'')
                {
                    _reader.Unread(current);
                    return EnterState(States.String);
                }

                //
                // numbers
                //

                if (cc >= '0' && cc <= '9')
                {
                    _reader.Unread(current);
                    return EnterState(States.Number);
                }

                //
                // negative numbers
                //

                if (cc == '-')
                {
                    // '-' is tested before IsOperatorStart, which also accepts it, so a minus
                    // first gets the chance to begin a number or an identifier.
                    _reader.Unread(current);
                    return EnterState(States.NegativeNumber);
                }

                //
                // start of a comment
                //

                if (cc == '/')
                {
                    _reader.Unread(current);
                    return EnterState(States.CommentStart);
                }

                //
                // operators
                //

                if (IsOperatorStart(cc))
                {
                    _reader.Unread(current);
                    return EnterState(States.Operator);
                }

                //
                // single character tokens
                //

                if (cc == ':')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.Colon).
                        EnterState(States.Main);

                // Each single-character token takes the character as its value and that
                // character's position as both start and end, and the lexer stays in Main.
                if (cc == '@')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.AtRuleStart).
                        EnterState(States.Main);

                if (cc == ';')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.Semicolon).
                        EnterState(States.Main);

                if (cc == ',')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.Comma).
                        EnterState(States.Main);

                if (cc == '[')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.AttributeSelectorStart).
                        EnterState(States.Main);

                if (cc == ']')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.AttributeSelectorEnd).
                        EnterState(States.Main);

                if (cc == '{')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.RuleStart).
                        EnterState(States.Main);

                if (cc == '}')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.RuleEnd).
                        EnterState(States.Main);

                if (cc == '(')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.OpenParenthesis).
                        EnterState(States.Main);

                if (cc == ')')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.CloseParenthesis).
                        EnterState(States.Main);

                //
                // plain old hashes
                //

                if (cc == '#')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.Hash).
                        EnterState(States.Identifier);

                // '#' above queues a Hash token and then switches to Identifier, so "#fff" yields
                // Hash "#" and then Identifier "fff". The dot instead stays in Main, and the
                // following name is lexed as a separate token.
                if (cc == '.')
                    return WriteValue(current).
                        EnqueueToken(current.Position, LexerTokenType.Dot).
                        EnterState(States.Main);

                // The ParentSelector token's value is '&' plus any whitespace right after it, so
                // "& .a" yields "& " with its end position at the last space.
                if (cc == '&')
                {
                    WriteValue(current);

                    LexerInput whiteSpaces = _reader.Peek();
                    if (whiteSpaces != null && IsWhitespace(whiteSpaces.Char))
                        AddWhile(IsWhitespace);

                    return EnqueueToken(current.Position, LexerTokenType.ParentSelector).
                        EnterState(States.Main);
                }

                //
                // identifiers
                //

                if (IsIdentifierStart(cc))
                {
                    // Identifier start here means an ASCII letter or '_'; digits and '-' are
                    // handled by the branches above.
                    _reader.Unread(current);
                    return EnterState(States.Identifier);
                }

                // Pushed back so that NextToken's peek reports this character in the error.
                _reader.Unread(current);
                return false;
            }

            //
            // end of input
            //

            return true;
        }

        /// <summary>
        /// Entered with the '-' still unread, and looks one character past it to decide. A digit
        /// makes it a signed number, whitespace or a separator makes it a one-character Operator,
        /// and a letter or '_' starts an identifier that keeps the '-', such as "-moz-box" as one
        /// Identifier.
        /// </summary>
        private bool StateNegativeNumber()
        {
            //
            // negative numbers
            //

            LexerInput current = _reader.Read();
            if (current == null)
                return false;

            LexerInput next = _reader.Peek();
            // A trailing '-' at end of input is an error; since the '-' is not pushed back, the
            // failure is reported as unexpected end of input.
            if (next == null)
                return false;

            int nc = next.Char;
            if (nc >= '0' && nc <= '9')
            {
                // Pushed back so StateNumber reads it as the leading sign of the value.
                _reader.Unread(current);
                return EnterState(States.Number);
            }

            //
            // negative sign we treat it as an operator if followed by a separator or a whitespace
            //

            if (IsWhitespace(nc) || IsSeparator(nc))
                return WriteValue(current).
                    EnqueueToken(current.Position, LexerTokenType.Operator).
                    EnterState(States.Main);

            //
            // negative sign followed by an identifier
            //

            if (IsIdentifierStart(nc))
            {
                _reader.Unread(current);
                return EnterState(States.Identifier);
            }

            //
            // error condition
            //

            return false;
        }

        /// <summary>
        /// Gathers an optional leading sign, digits, an optional fraction and an uppercase 'E'
        /// exponent into one Number token. A following letter or '%' ends the number and hands over
        /// to StateUnit, so "12px" yields Number "12" then Unit "px". Whitespace, a separator or
        /// end of input simply ends it.
        /// </summary>
        private bool StateNumber()
        {
            // First character read, whose position is the token start; it stays null only if input
            // was already exhausted, which fails below.
            LexerInput startNumber = null;
            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                if (startNumber == null)
                    startNumber = current;

                int cc = current.Char;

                //
                // '-' and '+' are valid at the start of a number
                //
                if (_value.Length == 0)
                {
                    // A sign is accepted only as the very first character, so in "1-2" the '-'
                    // ends the number as a separator.
                    if (cc == '-' || cc == '+')
                    {
                        WriteValue(current);
                        continue;
                    }
                }

                //
                // 0-9 are always valid
                //

                if (cc >= '0' && cc <= '9')
                {
                    WriteValue(current);
                    continue;
                }

                //
                // if we see a white space then all we have is a single integer 
                //

                if (IsWhitespace(cc))
                {
                    _reader.Unread(current);
                    break;
                }

                //
                // floating point numbers
                //                     

                if (cc == '.')
                {
                    // The dot is kept, and at least one digit must follow: "1.5" passes, while
                    // "1." followed by anything else fails.
                    WriteValue(current);

                    if (!AddNumberDecimalDigits())
                        return false;
                    continue;
                }

                //
                // scientific notation
                //

                if (cc == 'E')
                {
                    // Only an uppercase 'E' is taken as an exponent here; a lowercase 'e' is a
                    // letter and so starts a unit.
                    if (!AddNumberExponent())
                        return false;
                    continue;
                }

                //
                // numbers followed by an identifier are valid dimensions
                //

                if (IsDimensionStart(cc))
                {
                    // Pushed back so StateUnit reads it as the first unit character; the Number
                    // token is queued now, ahead of the Unit.
                    _reader.Unread(current);
                    return EnqueueToken(startNumber.Position, LexerTokenType.Number).
                        EnterState(States.Unit);
                }

                //
                // numbers followed by a separator are valid integers
                //

                if (IsSeparator(cc))
                {
                    _reader.Unread(current);
                    break;
                }

                // Any other character, such as '#' or a quote, cannot follow a number.
                _reader.Unread(current);
                return false;
            }

            // This state is entered only after a digit or '-' was pushed back, so this guards only
            // against exhausted input.
            if (startNumber == null)
                return false;

            return EnqueueToken(startNumber.Position, LexerTokenType.Number).
                EnterState(States.Main);
        }

        /// <summary>
        /// Reads a quoted string whose value keeps both quotes and any escape text as written. Only
        /// the same kind of quote ends it, so the other kind may appear inside, as in "it's". A
        /// backslash escape must be valid, or lexing fails.
        /// </summary>
        private bool StateString()
        {
            LexerInput startSign = _reader.Read();
            if (startSign == null)
                return false;

            int openingQuote = startSign.Char;

            // The opening quote is part of the value and decides which quote closes the string.
            WriteValue(startSign);

            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                int cc = current.Char;
                if (cc == '\\')
                {
                    // The backslash stays in the value, and AddEscapeSequence then appends the
                    // escaped characters unchanged, so \n remains two characters.
                    WriteValue(current);

                    if (!AddEscapeSequence())
                        return false;
                    continue;
                }

                if (cc == openingQuote)
                {
                    WriteValue(current);

                    return EnqueueToken(startSign.Position, current.Position, LexerTokenType.String).
                        EnterState(States.Main);
                }

                WriteValue(current);
            }

            // Input ended before the closing quote: nothing is queued, NextToken's loop ends, and
            // that call returns null.
            return true;
        }

        private bool StateCommentStart()
        {
            // Add throws at end of input, but StateMain has just pushed the '/' back, so it is
            // present.
            LexerInput slash = Add();

            LexerInput next = _reader.Peek();
            if (next != null)
            {
                int c = next.Char;
                if (c == '*')
                {
                    Add();
                    return EnqueueToken(slash.Position, LexerTokenType.MultiLineCommentStart).
                        EnterState(States.MultiLineComment);
                }

                if (c == '/')
                {
                    Add();
                    return EnqueueToken(slash.Position, LexerTokenType.SingleLineCommentStart).
                        EnterState(States.SingleLineComment);
                }
            }

            return EnqueueToken(slash.Position, LexerTokenType.Operator).
                EnterState(States.Main);
        }

        /// <summary>
        /// Collects the rest of the line as one Comment token, without the '//' (already emitted)
        /// and without the ending LF, which is consumed. A CR is held back and dropped when it
        /// comes directly before LF or before the end of input, so CRLF lines give the same text as
        /// LF lines; a CR elsewhere is kept.
        /// </summary>
        private bool StateSingleLineComment()
        {
            LexerInput cr = null;

            LexerInput start = null;
            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                if (start == null)
                    start = current;

                int cc = current.Char;
                // strip out \r
                if (cc == '\r')
                {
                    // Two CRs in a row: the earlier one was not part of a line break, so it is
                    // written now.
                    if (cr != null)
                        WriteValue(cr);

                    cr = current;
                    continue;
                }

                if (cc == '\n')
                    break;

                if (cr != null)
                {
                    WriteValue(cr);
                    cr = null;
                }

                WriteValue(current);
            }

            // start is null only when input ends right after '//'; the token then gets null start
            // and end.
            return EnqueueToken(start == null ? null : start.Position, LexerTokenType.Comment).
                EnterState(States.Main);
        }

        private bool StateMultiLineComment()
        {
            LexerInput star = null;
            LexerInput start = null;

            Action flushStar = () =>
                               {
                                   if (star != null)
                                   {
                                       // A body that starts with '*' takes its start position from
                                       // that star.
                                       if (start == null)
                                           start = star;

                                       WriteValue(star);
                                       star = null;
                                   }
                               };

            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                int cc = current.Char;
                if (cc == '*')
                {
                    flushStar();
                    star = current;
                    continue;
                }

                if (cc == '/' && star != null)
                {
                    // The pending star is not in the value yet, so the Comment holds only the
                    // body; an empty body still produces a Comment token.
                    EnqueueToken(start == null ? null : start.Position, LexerTokenType.Comment);

                    WriteValue(star);
                    WriteValue(current);

                    return EnqueueToken(star.Position, LexerTokenType.MultiLineCommentEnd).
                        EnterState(States.Main);
                }

                flushStar();

                if (start == null)
                    start = current;

                WriteValue(current);
            }

            // Input ran out inside the comment: a pending '*' stays in the body, the body so far
            // is queued as Comment, and no end token follows.
            flushStar();

            EnqueueToken(start == null ? null : start.Position, LexerTokenType.Comment);
            return true;
        }

        /// <summary>
        /// Reads letters, digits, '_', '-' and '.' into one word, so "a.b-c" is a single token.
        /// Whitespace ends it and is consumed; a separator ends it and is pushed back; anything
        /// else is pushed back with a warning, which throws when not lenient. The word becomes
        /// True, False, Function, HtmlColor or Identifier.
        /// </summary>
        private bool StateIdentifier()
        {
            LexerInput start = _reader.Read();
            LexerInput current = start;

            // Holds the last character examined, which tells below whether the word stopped at
            // '('.
            int c = -1;
            while (current != null)
            {
                c = current.Char;
                if (IsWhitespace(c))
                    break;

                if (IsLetter(c) || c == '_' || c == '-' || IsDigit(c) || c == '.')
                {
                    WriteValue(current);
                    current = _reader.Read();
                    continue;
                }

                if (IsSeparator(c))
                {
                    _reader.Unread(current);
                    break;
                }

                _reader.Unread(current);
                Warning("Unexpected character in identifier. Missing white space?");
                break;
            }

            // Checked first, so these two keywords take priority over the function and colour
            // cases.
            if (_value.StartsWith("true"))
                return EnqueueToken(start.Position, LexerTokenType.True).
                    EnterState(States.Main);

            if (_value.StartsWith("false"))
                return EnqueueToken(start.Position, LexerTokenType.False).
                    EnterState(States.Main);

            // Only a '(' directly after the word makes a function, because whitespace stops the
            // loop first. The '(' was pushed back, so the value is just the name, such as "rgb".
            if (c == '(')
            {
                // The argument of url( is read raw by StateUri instead of as ordinary tokens.
                if (_value.StartsWith("url"))
                {
                    return EnqueueToken(start.Position, LexerTokenType.Function).
                        EnterState(States.Url);
                }

                return EnqueueToken(start.Position, LexerTokenType.Function).
                    EnterState(States.Main);
            }

            string value = _value.ToString();
            // Whole-word, case-insensitive lookup; a word not in the colour set is a plain
            // Identifier.
            var type = _htmlColors.ContainsKey(value)
                           ? LexerTokenType.HtmlColor
                           : LexerTokenType.Identifier;

            return EnqueueToken(start.Position, type).
                EnterState(States.Main);
        }

        /// <summary>
        /// Reached only from StateOperator, with '!' followed by a letter. The value starts with
        /// '!' and continues over letters, digits, '_' and '-'. Whitespace or a separator ends it,
        /// and any other character fails. "!important" becomes an Important token, and any other
        /// word, such as "!default", a Variable.
        /// </summary>
        private bool StateVariable()
        {
            LexerInput start = _reader.Read();
            WriteValue(start);

            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                int cc = current.Char;
                if (IsWhitespace(cc))
                {
                    _reader.Unread(current);
                    break;
                }

                // '-' is also a separator, so it is let through first; otherwise "!foo-bar" would
                // stop at the '-'.
                if (cc != '-')
                {
                    if (IsSeparator(cc))
                    {
                        _reader.Unread(current);
                        break;
                    }

                    if (!IsWord(cc))
                    {
                        _reader.Unread(current);
                        return false;
                    }
                }

                WriteValue(current);
            }

            if (_value.IsEqualTo("!important"))
                return EnqueueToken(start.Position, LexerTokenType.Important).
                    EnterState(States.Main);

            return EnqueueToken(start.Position, LexerTokenType.Variable).
                EnterState(States.Main);
        }

        /// <summary>
        /// Builds a one- or two-character Operator token. '&gt;', '&lt;', '!', '~', '|', '^', '*'
        /// or '$' directly followed by '=' form a two-character operator such as "~=". Other
        /// characters, including '=', '+' and '%', stand alone. '!' followed by a letter is handed
        /// to StateVariable instead.
        /// </summary>
        private bool StateOperator()
        {
            LexerInput start = _reader.Read();

            int cc = start.Char;
            LexerInput next = _reader.Peek();
            if (next != null)
            {
                int c = next.Char;
                if ((cc == '>' || cc == '<' || cc == '!' || cc == '~' || cc == '|' || cc == '^' || cc == '*' || cc == '$') && c == '=')
                {
                    WriteValue(start);
                    WriteValue(next);
                    // The '=' was only peeked, and this read consumes it.
                    _reader.Read();
                }
                else if (cc == '!' && IsLetter(c))
                {
                    _reader.Unread(start);
                    return EnterState(States.Variable);
                }
                else
                    WriteValue(start);
            }
            else
            {
                WriteValue(start);
            }

            return EnqueueToken(start.Position, LexerTokenType.Operator).
                EnterState(States.Main);
        }

        /// <summary>
        /// Entered with the first unit character pushed back, which StateNumber has already checked
        /// is a letter or '%'. Further letters extend the unit, so "10px" gives Unit "px" and "10%"
        /// gives Unit "%". Whitespace or a separator ends it. Any other character also ends it in
        /// lenient mode, so "10px2" gives Unit "px" then Number "2", but it is an error in strict
        /// mode.
        /// </summary>
        private bool StateUnit()
        {
            LexerInput start = _reader.Read();
            WriteValue(start);

            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                int cc = current.Char;
                if (IsWhitespace(cc))
                {
                    _reader.Unread(current);
                    break;
                }

                bool first = (_value.Length == 0);

                if (IsSeparator(cc))
                {
                    if (cc != '%' || !first)
                    {
                        _reader.Unread(current);
                        break;
                    }
                }

                if (!first && !IsLetter(cc))
                {
                    if (!IsLenient)
                    {
                        _reader.Unread(current);
                        return false;
                    }

                    _reader.Unread(current);
                    break;
                }
                if (first && !IsDimensionStart(cc))
                {
                    _reader.Unread(current);
                    return false;
                }


                WriteValue(current);
            }

            return EnqueueToken(start.Position, LexerTokenType.Unit).
                EnterState(States.Main);
        }

        /// <summary>
        /// Entered after the Function token "url" with '(' still unread, and queues
        /// OpenParenthesis, the argument and CloseParenthesis, skipping whitespace around them. A
        /// quoted argument becomes a String including its quotes, read without escape handling. An
        /// unquoted one becomes a Uri token taken up to ')', so "url( a.png )" gives the Uri value
        /// "a.png " with its trailing space.
        /// </summary>
        private bool StateUri()
        {
            SkipWhiteSpaces();

            // Add(c) throws unless the next character is '(', so mismatched input fails here with
            // a CssException.
            EnqueueToken(Add('(').Position, LexerTokenType.OpenParenthesis);

            SkipWhiteSpaces();

            LexerTokenType type = LexerTokenType.String;
            // Add throws at end of input; the first character decides between the quoted and
            // unquoted forms.
            LexerInput start = Add();
            if (start.Char == '\'')
            {
                // Add then insists on the closing quote and throws if input ends first.
                AddWhile(c => c != '\'').Add('\'');
            }
            else if (start.Char == '"')
            {
                AddWhile(c => c != '"').Add('"');
            }
            else
            {
                type = LexerTokenType.Uri;
                AddWhile(c => c != ')');
            }

            EnqueueToken(start.Position, type);

            SkipWhiteSpaces();

            // For quoted arguments, anything other than whitespace between the closing quote and
            // ')' makes Add throw.
            EnqueueToken(Add(')').Position, LexerTokenType.CloseParenthesis);

            return EnterState(States.Main);
        }


        /// <summary>
        /// The end position is that of the last character written into the value, so Number "12"
        /// spans from '1' to '2'; with an empty value, start is used for both.
        /// </summary>
        private CssLexer EnqueueToken(LexerPosition start, LexerTokenType type)
        {
            LexerPosition position = _lastInputInValue != null
                                         ? _lastInputInValue.Position
                                         : start;

            return EnqueueToken(start, position, type);
        }

        /// <summary>
        /// Snapshots and clears the value before filtering, so a skipped comment still leaves the
        /// buffer empty for the next token. Returns this so calls chain into EnterState.
        /// </summary>
        private CssLexer EnqueueToken(LexerPosition start, LexerPosition end, LexerTokenType type)
        {
            string value = _value.ToString();
            var token = new CssLexerToken {Start = start, End = end, Value = value, Type = type};

            ClearValue();

            if (!Filter(token))
                _tokens.Enqueue(token);

            return this;
        }

        /// <summary>
        /// True means the token is dropped.
        /// </summary>
        private bool Filter(CssLexerToken token)
        {
            return SkipComments && token.IsComment;
        }

        /// <summary>
        /// Only records the next state, which NextToken switches to after the handler returns.
        /// Always returns true so it can end a successful handler.
        /// </summary>
        private bool EnterState(int state)
        {
            _context.NextState = state;
            return true;
        }

        /// <summary>
        /// Peeks without consuming; returns false at end of input.
        /// </summary>
        private bool Is(Func<int, bool> predicate)
        {
            LexerInput input = _reader.Peek();
            return input != null && predicate(input.Char);
        }

        /// <summary>
        /// Consumes exactly the expected character, or throws a CssException with the location both
        /// at end of input and on a wrong character.
        /// </summary>
        [NotNull]
        private LexerInput Read(int c)
        {
            LexerInput input = _reader.Read();
            if (input == null)
                throw new CssException(String.Format(CultureInfo.InvariantCulture,
                                                     "{0}: Unexpected end of input, while expecting character'{1}'.",
                                                     this.GetLocationString(),
                                                     (char) c));

            if (input.Char != c)
                throw new CssException(String.Format(CultureInfo.InvariantCulture,
                                                     "{0}: Unexpected character '{1}' while expecting character'{2}'.",
                                                     this.GetLocationString(),
                                                     (char) input.Char,
                                                     (char) c));

            return input;
        }

        /// <summary>
        /// Like _reader.Read, except that end of input is an error instead of null.
        /// </summary>
        [NotNull]
        private LexerInput Read()
        {
            LexerInput input = _reader.Read();
            if (input == null)
                throw new CssException(String.Format(CultureInfo.InvariantCulture,
                                                     "{0}: Unexpected end of input.",
                                                     this.GetLocationString()));

            return input;
        }

        /// <summary>
        /// Reads the expected character and appends it to the value.
        /// </summary>
        [NotNull]
        private LexerInput Add(int c)
        {
            LexerInput input = Read(c);
            WriteValue(input);
            return input;
        }

        [NotNull]
        private LexerInput Add()
        {
            LexerInput input = Read();
            WriteValue(input);
            return input;
        }

        /// <summary>
        /// In strict mode throws a CssException carrying just the message. In lenient mode passes
        /// the location-prefixed text to WarningAction if one is set, and otherwise drops it.
        /// </summary>
        private void Warning(string format)
        {
            string warning = String.Format(CultureInfo.InvariantCulture,
                                           "{0}: {1}",
                                           this.GetLocationString(),
                                           format);

            if (!IsLenient)
                throw new CssException(format);

            if (WarningAction != null)
                WarningAction.Invoke(warning);
        }

        private CssLexer WriteValue(LexerInput input, int @char = -1)
        {
            _value.Append((char) ((@char < 0) ? input.Char : @char));
            _lastInputInValue = input;
            return this;
        }

        /// <summary>
        /// Setting Length to zero keeps the buffer's capacity for the next token.
        /// </summary>
        private void ClearValue()
        {
            _value.Length = 0;
            _lastInputInValue = null;
        }

        private void SkipWhiteSpaces()
        {
            SkipWhile(IsWhitespace);
        }

        /// <summary>
        /// Peeks before each read, so it stops without consuming at the first failing character or
        /// at end of input.
        /// </summary>
        private void SkipWhile(Func<int, bool> predicate)
        {
            while (Is(predicate))
                _reader.Read();
        }

        /// <summary>
        /// Appends matching characters; the first one that does not match is pushed back for the
        /// caller. Returns this for chaining, as in AddWhile(...).Add('\'').
        /// </summary>
        private CssLexer AddWhile(Func<int, bool> predicate)
        {
            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                if (!predicate(current.Char))
                {
                    _reader.Unread(current);
                    break;
                }

                WriteValue(current);
            }

            return this;
        }

        /// <summary>
        /// Called after the decimal point has been appended. Requires one digit, then takes more
        /// digits; an uppercase 'E' passes control to AddNumberExponent. Returns false without the
        /// required digit, which fails the whole number.
        /// </summary>
        private bool AddNumberDecimalDigits()
        {
            //
            // at least digit
            //

            LexerInput first = _reader.Read();
            if (first == null)
                return false;

            int c = first.Char;
            if (c < '0' || c > '9')
            {
                _reader.Unread(first);
                return false;
            }

            WriteValue(first);

            //
            // other optional digits
            //

            LexerInput current;
            while ((current = _reader.Read()) != null)
            {
                c = current.Char;
                if (c >= '0' && c <= '9')
                {
                    WriteValue(current);
                    continue;
                }

                if (c == 'E')
                    return AddNumberExponent();

                _reader.Unread(current);

                return true;
            }

            return true;
        }

        /// <summary>
        /// Accepts one sign or digit and then any number of digits; returns false if neither a sign
        /// nor a digit follows. For "2E-3" it appends "-3".
        /// </summary>
        private bool AddNumberExponent()
        {
            LexerInput current = _reader.Read();
            if (current == null)
                return false;

            int cc = current.Char;
            if (cc == '-' || cc == '+')
            {
                WriteValue(current);
            }
            else if (cc >= '0' && cc <= '9')
            {
                WriteValue(current);
            }
            else
            {
                _reader.Unread(current);
                return false;
            }

            while ((current = _reader.Read()) != null)
            {
                cc = current.Char;
                if (cc >= '0' && cc <= '9')
                {
                    WriteValue(current);
                    continue;
                }

                _reader.Unread(current);
                break;
            }

            return true;
        }

        /// <summary>
        /// Called with the backslash already appended. A hex digit starts a Unicode escape; one of
        /// " ' / \ n r t is appended as is; anything else, or end of input, fails the string.
        /// </summary>
        private bool AddEscapeSequence()
        {
            LexerInput current = _reader.Read();
            if (current == null)
                return false;

            int cc = current.Char;
            if ((cc >= '0' && cc <= '9') ||
                (cc >= 'a' && cc <= 'f') ||
                (cc >= 'A' && cc <= 'F'))
            {
                _reader.Unread(current);
                return AddUnicodeEscapeSequence();
            }

            if (cc == '"' ||
                cc == '\'' ||
                cc == '/' ||
                cc == '\\' ||
                cc == 'n' ||
                cc == 'r' ||
                cc == 't')
            {
                WriteValue(current, cc);
                return true;
            }

            _reader.Unread(current);

            return false;
        }

        /// <summary>
        /// Appends up to six hex digits and stops early at whitespace or any non-hex character,
        /// which is pushed back and stays part of the string, so "\41 x" appends "41" and leaves
        /// the space. Succeeds when at least one digit was taken.
        /// </summary>
        private bool AddUnicodeEscapeSequence()
        {
            int startLen = _value.Length;
            do
            {
                LexerInput current = _reader.Read();
                if (current == null)
                    break;

                int cc = current.Char;
                if (cc == ' ' || cc == '\r' || cc == '\n' || cc == '\t' || cc == '\f')
                {
                    _reader.Unread(current);
                    break;
                }

                if (!(cc >= '0' && cc <= '9') &&
                    !(cc >= 'A' && cc <= 'F') &&
                    !(cc >= 'a' && cc <= 'f'))
                {
                    _reader.Unread(current);
                    break;
                }

                WriteValue(current);
            } while ((_value.Length - startLen) < 6);

            return (_value.Length - startLen > 0);
        }

        /// <summary>
        /// Characters that can begin an Operator token; '-' and '/' are matched earlier in
        /// StateMain and only fall back to operators there.
        /// </summary>
        private static bool IsOperatorStart(int c)
        {
            return c == '+' ||
                   c == '-' ||
                   c == '*' ||
                   c == '/' ||
                   c == '%' ||
                   c == '=' ||
                   c == '>' ||
                   c == '<' ||
                   c == '!' ||
                   c == '~' ||
                   c == '|' ||
                   c == '^' ||
                   c == '$';
        }

        /// <summary>
        /// Characters that end a number, identifier, variable or unit without needing whitespace.
        /// Every operator start is included, so "a+b" splits into three tokens; '.', '#', '@',
        /// '&amp;' and quotes are not separators.
        /// </summary>
        private static bool IsSeparator(int c)
        {
            return IsOperatorStart(c) ||
                   c == ',' ||
                   c == '{' ||
                   c == '[' ||
                   c == ']' ||
                   c == '}' ||
                   c == ';' ||
                   c == ':' ||
                   c == '(' ||
                   c == ')';
        }

        /// <summary>
        /// Letters or '%', the characters that can start a unit after a number.
        /// </summary>
        private static bool IsDimensionStart(int c)
        {
            return IsLetter(c) || c == '%';
        }

        private static bool IsLetter(int c)
        {
            return c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z';
        }

        private static bool IsDigit(int c)
        {
            return c >= '0' && c <= '9';
        }

        /// <summary>
        /// Used by StateVariable; '.' is not included, so it fails a variable.
        /// </summary>
        private static bool IsWord(int c)
        {
            return IsLetter(c) || IsDigit(c) || c == '_';
        }

        /// <summary>
        /// ASCII only, so non-ASCII letters cannot start an identifier and fail in StateMain.
        /// </summary>
        private static bool IsIdentifierStart(int c)
        {
            return (c >= 'a' && c <= 'z') ||
                   (c >= 'A' && c <= 'Z') ||
                   (c == '_');
        }

        /// <summary>
        /// Space plus codes 9 to 13: tab, line feed, vertical tab, form feed and carriage return.
        /// </summary>
        private static bool IsWhitespace(int c)
        {
            return c == ' ' || (c >= 9 && c <= 13);
        }

        /// <summary>
        /// Wraps a TextReader with unlimited pushback and line and column tracking. Pushed-back
        /// inputs are read again in last-in, first-out order before new characters are taken from
        /// the reader, and they keep their original positions.
        /// </summary>
        private class LexerInputReader
        {
            private readonly TextReader _reader;
            private readonly Stack<LexerInput> _inputs = new Stack<LexerInput>();
            /// <summary>
            /// Position of the next character to read; line and column both start at 1, and it is
            /// changed in place.
            /// </summary>
            private readonly LexerPosition _position = new LexerPosition(1, 1);

            public LexerInputReader(TextReader reader)
            {
                _reader = reader;
            }

            /// <summary>
            /// Implemented as Read followed by Unread, so it also sets EndOfInput when nothing is
            /// left.
            /// </summary>
            public LexerInput Peek()
            {
                LexerInput current = Read();
                if (current != null)
                    Unread(current);

                return current;
            }

            public LexerInput Read()
            {
                LexerInput input;

                if (_inputs.Count > 0)
                    input = _inputs.Pop();
                else
                {
                    int c = _reader.Read();
                    if (c == -1)
                    {
                        EndOfInput = true;
                        return null;
                    }

                    // Each fresh input gets its own copy of the position, taken before
                    // AdvancePosition changes the shared one.
                    input = new LexerInput {Char = c, Position = _position.Clone()};
                }

                AdvancePosition(input);

                return input;
            }

            /// <summary>
            /// Moving the tracked position back to the input's position keeps it correct, because
            /// Read advances it again when the input is read once more.
            /// </summary>
            public void Unread(LexerInput input)
            {
                _inputs.Push(input);
                _position.Set(input.Position);
            }

            /// <summary>
            /// Set when the underlying reader returns -1 and never cleared.
            /// </summary>
            public bool EndOfInput { get; private set; }

            /// <summary>
            /// LF starts a new line at column 1; CR leaves the column unchanged, so CRLF counts as
            /// one break; every other character moves one column right.
            /// </summary>
            private void AdvancePosition(LexerInput input)
            {
                int c = input.Char;
                if (c == '\n')
                {
                    _position.LineNo++;
                    _position.CharPos = 1;
                }
                else if (c != '\r')
                    _position.CharPos++;
            }
        }

        /// <summary>
        /// One character code paired with the position where it was read; used for pushback and for
        /// token start and end positions.
        /// </summary>
        private class LexerInput
        {
            public int Char { get; set; }
            public LexerPosition Position { get; set; }

            public override string ToString()
            {
                // Debug text showing the position, the character and its hex code.
                return string.Format("{1} = <{0}> 0x{2:x}", (char) Char, Position, Char);
            }
        }
    }
}
