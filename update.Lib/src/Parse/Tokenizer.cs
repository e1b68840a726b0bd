/*
 * Splits text from a TextReader into typed tokens with 1-based line and column positions. The
 * token types are literals, numbers, identifiers, group marks, delimiters, comments, whitespace
 * and registered known tokens. Tokenizer holds the settings: special characters, optional
 * predicates that override them, and a table of known tokens, each of which may carry a nested
 * Tokenizer. CreateReader wraps the TextReader in a private TokenReader that scans one character
 * at a time through Peek and Consume, builds each token in ReadToken and passes it to
 * OnTokenCreated for reclassification. Peeked tokens and tokens from a nested tokenizer wait in a
 * queue that Read drains before scanning more input.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Parse;

namespace update.Lib.Parse {
  public class Tokenizer {
    public Tokenizer() {
    }

    #region Private Fields

    /// <summary>
    /// The three patterns are built on first use by the matching properties below and then reused.
    /// </summary>
    private Regex _rexIdentifier;
    private Regex _rexNumber;
    private Regex _rexNumberFull;
    private IDictionary<string, KnownToken> _knownTokens;
    /// <summary>
    /// Defaults: double or single quotes around literals, backslash escapes, comma delimiters,
    /// parentheses for groups and slash-star comment blocks.
    /// </summary>
    private char _literalEnd = '"';
    private char _literalEscape = '\\';
    private char _literalStart = '"';
    private char _alternateLiteralEnd = '\'';
    private char _alternateLiteralStart = '\'';
    private char _delimiter = ',';
    private char _groupEnd = ')';
    private char _groupStart = '(';
    private char _linefeed = '\n';
    private char _literalLinefeedCharacter = 'n';
    private string _commentStart = "/*";
    private string _commentEnd = "*/";

    #endregion
    #region Public Properties

    protected virtual Regex RexIdentifier {
      [NotNull]
      get {
        // Accepts runs of ASCII letters, digits, underscores and dots, so "a.b_1", "12" and
        // "1.2.3" all count as identifiers.
        return _rexIdentifier ?? (_rexIdentifier = new Regex(@"^[A-Za-z_.0-9]+$", RegexOptions.Singleline | RegexOptions.Compiled));
      }
    }

    protected virtual Regex RexNumber {
      [NotNull]
      get {
        // Accepts an optional minus, digits and an optional fraction; "12." matches, while "-" and
        // ".5" do not.
        return _rexNumber ?? (_rexNumber = new Regex(@"^[-]?[0-9]+(\.[0-9]*)?$", RegexOptions.Singleline | RegexOptions.Compiled));
      }
    }

    protected virtual Regex RexNumberFull {
      [NotNull]
      get {
        // Accepts whole numbers with an optional minus, such as "-42".
        return _rexNumberFull ?? (_rexNumberFull = new Regex(@"^-?[0-9]+$", RegexOptions.Compiled | RegexOptions.Singleline));
      }
    }

    /// <summary>
    ///   Character that specifies where a literal begins.
    /// </summary>
    public char LiteralStartCharacter {
      get {
        return _literalStart;
      }
      set {
        _literalStart = value;
      }
    }

    /// <summary>
    ///   Character that specifies where a literal ends.
    /// </summary>
    public char LiteralEndCharacter {
      get {
        return _literalEnd;
      }
      set {
        _literalEnd = value;
      }
    }

    /// <summary>
    ///   Character that will be used to replace an escaped character sequence.
    /// </summary>
    public char LiteralEscapeCharacter {
      get {
        return _literalEscape;
      }
      set {
        _literalEscape = value;
      }
    }

    /// <summary>
    ///   Alternate character that specifies where a literal begins.
    /// </summary>
    public char AlternateLiteralStartCharacter {
      get {
        return _alternateLiteralStart;
      }
      set {
        _alternateLiteralStart = value;
      }
    }

    /// <summary>
    ///   Alternate character that specifies where a literal ends.
    /// </summary>
    public char AlternateLiteralEndCharacter {
      get {
        return _alternateLiteralEnd;
      }
      set {
        _alternateLiteralEnd = value;
      }
    }

    /// <summary>
    ///   Character that specifies where a group starts.
    /// </summary>
    public char GroupStartCharacter {
      get {
        return _groupStart;
      }
      set {
        _groupStart = value;
      }
    }

    /// <summary>
    ///   Character that specifies where a group ends.
    /// </summary>
    public char GroupEndCharacter {
      get {
        return _groupEnd;
      }
      set {
        _groupEnd = value;
      }
    }

    /// <summary>
    ///   Character that separates tokens.
    /// </summary>
    public char DelimiterCharacter {
      get {
        return _delimiter;
      }
      set {
        _delimiter = value;
      }
    }

    /// <summary>
    ///   Character that specifies where a new line starts.
    /// </summary>
    public char Linefeed {
      get {
        return _linefeed;
      }
      set {
        _linefeed = value;
      }
    }

    /// <summary>
    ///   Character to use for linefeed in literals. 
    /// </summary>
    public char LiteralLinefeedCharacter {
      get {
        return _literalLinefeedCharacter;
      }
      set {
        _literalLinefeedCharacter = value;
      }
    }

    /// <summary>
    ///   Start of a comment block.
    /// </summary>
    public string CommentStart {
      get {
        return _commentStart;
      }
      set {
        _commentStart = value;
      }
    }

    /// <summary>
    ///   End of a comment block.
    /// </summary>
    public string CommentEnd {
      get {
        return _commentEnd;
      }
      set {
        _commentEnd = value;
      }
    }

    /// <summary>
    /// When set, this predicate replaces the comparison with LiteralStartCharacter and
    /// AlternateLiteralStartCharacter.
    /// </summary>
    public Predicate<char> LiteralStartPredicate {
      get; 
      set;
    }

    /// <summary>
    /// Receives the current character and the character that opened the literal, so that an end can
    /// be paired with its start.
    /// </summary>
    public Func<char, char, bool> LiteralEndPredicate {
      get;
      set;
    }

    public Predicate<char> GroupStartPredicate {
      get; 
      set;
    }

    public Predicate<char> GroupEndPredicate {
      get;
      set;
    }

    public Predicate<char> DelimiterPredicate {
      get;
      set;
    }

    /// <summary>
    /// Applied to the whole text collected so far, once per character, so it must accept every
    /// prefix of a number that should keep growing.
    /// </summary>
    public Predicate<string> NumberPredicate {
      get;
      set;
    }

    public Predicate<string> IdentifierPredicate {
      get;
      set;
    }

    /// <summary>
    /// Applied to the growing token text; the default succeeds once the text starts with
    /// CommentStart.
    /// </summary>
    public Predicate<string> CommentStartPredicate {
      get;
      set;
    }

    public Predicate<string> CommentEndPredicate {
      get;
      set;
    }

    /// <summary>
    ///   Determines if tokens are cased sensitive or not.
    /// </summary>
    public bool CaseSensitive {
      get;
      set;
    }

    #endregion
    #region Public Methods

    public ITokenReader CreateReader([NotNull] TextReader reader) {
      return CreateReader(reader, null);
    }

    public ITokenReader CreateReader([NotNull] TextReader reader, IParsePosition positionBias) {
      if (reader == null) {
        throw new ArgumentNullException("reader");
      }
      if (positionBias == null) {
        return new TokenReader(this, reader);
      }
      return new TokenReader(this, reader){LinePosBias = positionBias.LinePos - 1, CharPosBias = positionBias.CharPos - 1};
    }

    public void AddToken(string token, TokenType tokenType) {
      AddToken(token, tokenType, null);
    }

    /// <summary>
    /// A token added with a tokenizer hands all input that follows it to that tokenizer (see
    /// ReadToken). Adding the same key again replaces the earlier entry.
    /// </summary>
    public void AddToken([NotNull] string token, TokenType tokenType, Tokenizer tokenizer) {
      if (token == null) {
        throw new ArgumentNullException("token");
      }
      if (token.Length <= 0) {
        throw new ArgumentException("An token must not be at least 1 character long.");
      }
      if (_knownTokens == null) {
        // The comparer is chosen when the first token is added, so later changes to CaseSensitive
        // do not change how the table matches.
        _knownTokens = new Dictionary<string, KnownToken>(CaseSensitive ? StringComparer.CurrentCulture : StringComparer.CurrentCultureIgnoreCase);
      }
      _knownTokens[token] = new KnownToken{TokenType = tokenType, Tokenizer = tokenizer};
    }

    /// <summary>
    /// Returns false when nothing was ever added, as well as when the key is absent.
    /// </summary>
    public bool RemoveToken([NotNull] string token) {
      if (token == null) {
        throw new ArgumentNullException("token");
      }
      if (_knownTokens == null) {
        return false;
      }
      return _knownTokens.Remove(token);
    }

    #endregion
    #region Protected Methods

    /// <summary>
    /// Override point for readers that need a Token subclass; each produced token comes from here.
    /// </summary>
    [NotNull]
    protected virtual Token CreateToken() {
      return new Token();
    }

    /// <summary>
    /// Only identifiers are reclassified. Text that fits a number pattern becomes Number, and an
    /// exact key in the known-token table, compared with the table's own comparer, takes that
    /// entry's type.
    /// </summary>
    protected virtual void OnTokenCreated([NotNull] Token token) {
      if (token.TokenType == TokenType.Text || token.TokenType != TokenType.Identifier) {
        return;
      }
      if (RexNumberFull.IsMatch(token.Value) || RexNumber.IsMatch(token.Value)) {
        token.TokenType = TokenType.Number;
        return;
      }
      KnownToken knownToken;
      if (_knownTokens != null && _knownTokens.TryGetValue(token.Value, out knownToken)) {
        token.TokenType = knownToken.TokenType;
      }
    }

    protected virtual bool IsGroupStart(char ch) {
      if (GroupStartPredicate != null) {
        return GroupStartPredicate(ch);
      }
      return ch == GroupStartCharacter;
    }

    protected virtual bool IsGroupEnd(char ch) {
      if (GroupEndPredicate != null) {
        return GroupEndPredicate(ch);
      }
      return ch == GroupEndCharacter;
    }

    protected virtual bool IsLiteralStart(char ch) {
      if (LiteralStartPredicate != null) {
        return LiteralStartPredicate(ch);
      }
      return ch == LiteralStartCharacter || ch == AlternateLiteralStartCharacter;
    }

    /// <summary>
    /// The default pairs each end character with its own start, so 'abc" stays open until a closing
    /// single quote is read.
    /// </summary>
    protected virtual bool IsLiteralEnd(char ch, char literalStartCharacter) {
      if (LiteralEndPredicate != null) {
        return LiteralEndPredicate(ch, literalStartCharacter);
      }
      return ch == LiteralEndCharacter && literalStartCharacter == LiteralStartCharacter
        || ch == AlternateLiteralEndCharacter && literalStartCharacter == AlternateLiteralStartCharacter;
    }

    protected virtual bool IsDelimiter(char ch) {
      if (DelimiterPredicate != null) {
        return DelimiterPredicate(ch);
      }
      return ch == DelimiterCharacter;
    }

    protected virtual bool IsIdentifier(string value) {
      if (IdentifierPredicate != null) {
        return IdentifierPredicate(value);
      }
      return RexIdentifier.IsMatch(value);
    }

    protected virtual bool IsNumber(string value) {
      if (NumberPredicate != null) {
        return NumberPredicate(value);
      }
      return RexNumber.IsMatch(value);
    }

    protected virtual bool IsLinefeed(char ch) {
      return _linefeed == ch;
    }

    /// <summary>
    /// Unlike the character tests, comment tests receive the whole text read so far for the current
    /// token.
    /// </summary>
    protected virtual bool IsCommentStart(string value) {
      if (CommentStartPredicate == null) {
        return value.StartsWith(_commentStart, StringComparison.CurrentCulture);
      }
      return CommentStartPredicate(value);
    }

    /// <summary>
    /// The default checks only that the collected comment text ends with CommentEnd.
    /// </summary>
    protected virtual bool IsCommentEnd(string value) {
      if (CommentEndPredicate == null) {
        return value.EndsWith(_commentEnd, StringComparison.CurrentCulture);
      }
      return CommentEndPredicate(value);
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Turns expected token types into names for the error messages in the typed Read overloads.
    /// </summary>
    private static readonly Converter<TokenType, string> _typeToStringConverter = n => n.ToString();

    #endregion
    #region Fields

    /// <summary>
    /// Entry in the known-token table: the type to assign, and an optional tokenizer that takes
    /// over the input after the token.
    /// </summary>
    private class KnownToken {
      public TokenType TokenType {
        get; 
        set;
      }

      public Tokenizer Tokenizer {
        get;
        set;
      }

      public KnownToken() {
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Reads tokens from one TextReader for one Tokenizer, tracking the character offset and
    /// 1-based line and column of the next unread character. Every read goes through Peek and
    /// Consume on the TextReader.
    /// </summary>
    private sealed class TokenReader : ITokenReader, IParsePosition, IDisposable {
      public TokenReader([NotNull] Tokenizer tokenizer, [NotNull] TextReader reader) {
        if (tokenizer == null) {
          throw new ArgumentNullException("tokenizer");
        }
        if (reader == null) {
          throw new ArgumentNullException("reader");
        }
        _reader = reader;
        _tokenizer = tokenizer;
      }

      private readonly TextReader _reader;
      private readonly Tokenizer _tokenizer;
      /// <summary>
      /// Number of characters consumed so far; token StartPos and Length are taken from it.
      /// </summary>
      private int _charOffset;
      private bool _disposed;
      /// <summary>
      /// Set only while ReadGroup runs, so that words inside a group come out as Text instead of
      /// numbers, identifiers or comments.
      /// </summary>
      private bool _isReadGroup;
      /// <summary>
      /// Last token returned by Read; Throw reports its position in errors.
      /// </summary>
      private Token _currentToken;
      /// <summary>
      /// Tokens read ahead by Peek or produced by a nested tokenizer; Read returns these before
      /// scanning more input, and it may hold null for end of input.
      /// </summary>
      private readonly Queue<Token> _peekTokens = new Queue<Token>();
      private int _linePos = 1;
      private int _charPos = 1;

      #endregion
      #region Public Methods

      /// <summary>
      /// Only marks the reader disposed; the wrapped TextReader is left open for its owner.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }

      #endregion
      #region Public Properties

      /// <summary>
      /// Adds the bias from CreateReader to the raw 1-based counters.
      /// </summary>
      public int LinePos {
        get {
          return _linePos + LinePosBias;
        }
      }

      public int CharPos {
        get {
          return _charPos + CharPosBias;
        }
      }

      public int LinePosBias {
        private get; 
        set;
      }

      public int CharPosBias {
        private get;
        set;
      }

      /// <summary>
      /// Tokens for which this returns true are dropped by ReadToken, which moves on to the next
      /// token.
      /// </summary>
      public Predicate<Token> SkipPredicate {
        get; 
        set;
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// Never returns: it always throws a ParseException that carries the position of the last
      /// returned token, or the reader's current position if none has been read.
      /// </summary>
      [ContractAnnotation("=> halt")]
      private void Throw(string message) {
        if (_currentToken == null) {
          throw new ParseException(message){LinePos = LinePos, CharPos = CharPos};
        }
        throw new ParseException(message){LinePos = _currentToken.LinePos, CharPos = _currentToken.CharPos};
      }

      private void OnTokenCreated(Token token){
        _tokenizer.OnTokenCreated(token);
      }

      private void Dispose(bool disposing) {
        if (!disposing || _disposed) {
          return;
        }
        _disposed = true;
      }

      /// <summary>
      /// Builds one token, or returns null at end of input. Leading whitespace is consumed first. A
      /// loop then peeks at each character, appends it to results and consumes it only after
      /// deciding that it belongs to this token. A character that starts the next token (a quote, a
      /// group mark, a delimiter or one that breaks the pattern) is left unread by setting
      /// preConsume to false. The whole process repeats while SkipPredicate rejects the token.
      /// </summary>
      private Token ReadToken() {
        Token token;

        bool isSkipped;                   // skip tokens?

        // Check here for known tokens, to set the stage for possible further tokenizing of this token's group
        // information.
        IDictionary<string, KnownToken> knownTokens = _tokenizer._knownTokens;

        // Each pass produces one candidate token; a skipped one sends control back here for the
        // next.
        do {
          int ich;                          // next character individually
          char ch;                          // same as above, converted to unicode

          // Skip leading whitespace
          var rawValueTarget = new StringBuilder();
          // Skipped whitespace is recorded in rawValueTarget, so RawValue keeps it, but it falls
          // before StartPos and outside Length.
          while ((ich = _reader.Peek()) >= 0) {
            ch = (char)ich;
            if (!char.IsWhiteSpace(ch)) {
              break;
            }
            Consume(rawValueTarget);
          }

          // no token type determined yet
          var tokenType = TokenType.None;

          // indicate if this token is completed
          var tokenComplete = false;

          // flags that a literal is being read
          var inLiteral = false;

          // true if a literal escape character has already been found
          var literalEscapeFound = false;

          // True means the character that stopped the loop belongs to this token and is consumed
          // after the loop, such as a closing quote, the last comment character or a single
          // whitespace character.
          var preConsume = true;

          // Remembers which quote opened the literal, so that IsLiteralEnd can find the matching
          // end.
          var literalStartCharacter = '\0';

          // string buffer to contain the result
          var results = new StringBuilder();

          // known token that was hit while reading
          KnownToken hitKnownToken = null;

          // save the starting position
          int currentCharOffset = _charOffset, baseLinePos = LinePos, baseCharPos = CharPos;

          // read characters
          while ((ich = _reader.Peek()) >= 0) {
            // after the result starts
            preConsume = true;

            // convert read integer character to an unicode character
            ch = (char)ich;

            // Once a comment starts, every character is appended until the collected text
            // satisfies IsCommentEnd, whatever it would mean elsewhere.
            if (tokenType == TokenType.Comment) {
              // end of the comment just has to be found
              results.Append(ch);
              if (_tokenizer.IsCommentEnd(results.ToString())) {
                // the comment is complete.
                break;
              }
            } else if (inLiteral) {
              // The character after an escape is translated rather than tested for a literal end,
              // so \" adds a quote and the literal stays open.
              if (literalEscapeFound) {
                // translate the escaped character 
                results.Append(TranslateEscapedCharacter(ch));
                // detect next escape character
                literalEscapeFound = false;
              } else if (_tokenizer.IsLiteralEnd(ch, literalStartCharacter)) {
                // end of a literal was found
                inLiteral = false;
                tokenComplete = true;
                break;
              } else if (ch == _tokenizer._literalEscape) {
                // next character is the start of an escaped character
                literalEscapeFound = true;
              } else {
                results.Append(ch);
              }
            } else {
              // end of the token was found
              if (char.IsWhiteSpace(ch)) {
                break;
              }

              // A quote can only begin a token: "ab" inside abc"x" ends the identifier abc, and
              // the quote is read again as the start of the next token.
              if (_tokenizer.IsLiteralStart(ch)) {
                if (_charOffset > currentCharOffset) {
                  preConsume = false;
                  break;
                }
                inLiteral = true;
                literalStartCharacter = ch;
                tokenType = TokenType.Text;
              } else if (_tokenizer.IsLiteralEnd(ch, literalStartCharacter)) {
                Throw("Unexpected literal terminating token.");
              } else {
                // Group marks and delimiters are one-character tokens. If other characters came
                // first, the loop stops without consuming the mark so it forms the next token; for
                // "f(", that gives the identifier f followed by the group start.
                if (_tokenizer.IsGroupStart(ch)) {
                  if (_charOffset <= currentCharOffset) {
                    tokenType = TokenType.GroupStart;
                    results.Append(ch);
                    Consume(rawValueTarget);
                  }
                  preConsume = false;
                  break;
                }

                if (_tokenizer.IsGroupEnd(ch)) {
                  if (_charOffset <= currentCharOffset) {
                    tokenType = TokenType.GroupEnd;
                    results.Append(ch);
                    Consume(rawValueTarget);
                  }
                  preConsume = false;
                  break;
                }

                if (_tokenizer.IsDelimiter(ch)) {
                  if (_charOffset <= currentCharOffset) {
                    tokenType = TokenType.Delimiter;
                    results.Append(ch);
                    Consume(rawValueTarget);
                  }
                  preConsume = false;
                  break;
                }

                // The remaining characters are classified by the type chosen so far and by the
                // text with the new character added.
                results.Append(ch);
                var resultsString = results.ToString();

                // indicates that the token ends before the current character
                var tokenEnd = false;

                // determines how the next character is consumed
                switch(tokenType) {
                  // An identifier ends at the first character that breaks the pattern: for "abc+",
                  // the plus is removed from results and left for the next token.
                  case TokenType.Identifier:
                    if (!_tokenizer.IsIdentifier(resultsString)) {
                      preConsume = false;
                      results.Length--;
                      tokenEnd = true;
                    }
                    break;
                  // A number that stops matching may still grow as an identifier, so "12a" becomes
                  // Identifier. Other characters end the token without being consumed.
                  case TokenType.Number:
                    if (_tokenizer.IsNumber(resultsString)) {
                      break;
                    }
                    if (_tokenizer.IsIdentifier(resultsString)) {
                      tokenType = TokenType.Identifier;
                      break;
                    }
                    preConsume = false;
                    results.Length--;
                    tokenEnd = true;
                    break;
                  // Reading goes on only while some known-token key starts with the collected
                  // text.
                  case TokenType.Unknown:
                    if (knownTokens == null) {
                      break;
                    }
                    bool matchKnownToken = false;
                    // scan the known tokens for partial matches
                    foreach (var knownToken in knownTokens) {
                      if (knownToken.Key.StartsWith(resultsString, StringComparison.CurrentCulture)) {
                        matchKnownToken = true;
                        break;
                      }
                    }
                    if (!matchKnownToken) {
                      preConsume = false;
                      results.Length--;
                      tokenEnd = true;
                    }
                    break;
                  // First character of a token, or a type that has no case of its own. The order
                  // decides ties: comment, then number, then identifier, then the first
                  // known-token key that starts with the text. Inside a ReadGroup call, everything
                  // here becomes Text.
                  default:
                    // inside a read group everything is text
                    if (_isReadGroup) {
                      tokenType = TokenType.Text;
                    } else if (_tokenizer.IsCommentStart(resultsString)) {
                      tokenType = TokenType.Comment;
                    } else if (_tokenizer.IsNumber(resultsString)) {
                      tokenType = TokenType.Number;
                    } else if (_tokenizer.IsIdentifier(resultsString)) {
                      tokenType = TokenType.Identifier;
                    } else {
                      // save the results
                      var resultsString2 = results.ToString();
                      // With no match this stays None, and reading goes on; if the token ends
                      // still unclassified, an "Unexpected token" error follows.
                      tokenType = TokenType.None;
                      // detect the initial start of a known token
                      if (knownTokens != null) {
                        // scan the known tokens
                        foreach (var knownToken in knownTokens) {
                          // find a token that starts with ...
                          if (knownToken.Key.StartsWith(resultsString2, StringComparison.Ordinal)) {
                            // test for the token hit
                            hitKnownToken = knownToken.Value;
                            tokenType = hitKnownToken.TokenType;
                            break;
                          }
                        }
                      }
                    }
                    break;
                }

                if (tokenEnd) {
                  break;
                }
              }
            }

            Consume(rawValueTarget);
          }

          // Input ended before the literal's closing quote.
          if (inLiteral) {
            Throw("Unterminated string literal.");
          }

          // no token was read
          if (_charOffset <= currentCharOffset) {
            // may be white space only at the end of text
            if (rawValueTarget.Length > 0) {
              // Nothing was consumed after the leading whitespace, so the end of input was
              // reached. The whitespace becomes a WhiteSpace token; null is returned only when
              // nothing was read at all.
              tokenType = TokenType.WhiteSpace;
              preConsume = false;
            } else {
              return null;
            }
          }

          if (tokenType == TokenType.None) {
            Throw("Unexpected token '" + results + "'.");
          }

          // Consumes the character that stopped the loop when it belongs to this token; it still
          // counts toward Length even when it is only whitespace.
          if (preConsume) {
            Consume(rawValueTarget);
          }

          string value = null;
          // An empty literal "" has no text but is complete, so its value is an empty string
          // instead of null.
          if (results.Length > 0) {
            value = results.ToString();
          } else if (tokenComplete) {
            value = string.Empty;
          }

          // An identifier that equals a known key exactly, by ordinal comparison, takes that
          // entry's type and nested tokenizer.
          if (hitKnownToken == null && tokenType == TokenType.Identifier && value != null) {
            // detect a known token that exactly matches the identifier
            if (knownTokens != null) {
              // scan the known tokens
              foreach (var knownToken in knownTokens) {
                // find the exact token
                if (string.CompareOrdinal(knownToken.Key, value) != 0) {
                  continue;
                }
                hitKnownToken = knownToken.Value;
                tokenType = hitKnownToken.TokenType;
                break;
              }
            }
          }

          // create the token
          token = _tokenizer.CreateToken();
          token.LinePos = baseLinePos;
          token.CharPos = baseCharPos;
          token.TokenType = tokenType;
          token.StartPos = currentCharOffset;
          // Length counts the characters consumed from StartPos on, including the closing quote or
          // one trailing whitespace character when these were consumed.
          token.Length = _charOffset - token.StartPos;
          token.Value = value;
          if (rawValueTarget.Length > 0) {
            token.RawValue = rawValueTarget.ToString();
          }
          // do postprocessing
          OnTokenCreated(token);
          // The skip test runs after OnTokenCreated, so it sees the final type.
          isSkipped = IsSkipped(token);

          // invoke the tokenizer associated with the known token
          if (hitKnownToken != null && hitKnownToken.Tokenizer != null) {
            ITokenReader tokenReader = hitKnownToken.Tokenizer.CreateReader(_reader);
            while (true) {
              var readToken = tokenReader.Read();
              if (readToken == null) {
                break;
              }
              if (isSkipped) {
                continue;
              }
              _peekTokens.Enqueue(readToken);
            }
          }
        } while (isSkipped);
        return token;
      }

      private bool IsSkipped(Token token) {
        return SkipPredicate != null && SkipPredicate(token);
      }

      /// <summary>
      /// Each consumed character advances the offset and column. A linefeed moves to the next line
      /// and resets the column to 1.
      /// </summary>
      private void Consume(StringBuilder target) {
        var ich = _reader.Read();
        if (ich < 0) {
          return;
        }
        _charOffset++;
        if (_tokenizer.IsLinefeed((char)ich)) {
          _linePos++;
          _charPos = 1;
        } else {
          _charPos++;
        }
        if (target != null) {
          target.Append((char)ich);
        }
      }

      /// <summary>
      /// Quote and escape characters stand for themselves, and LiteralLinefeedCharacter becomes
      /// Linefeed, so with the defaults \n gives '\n' and \' gives '. Any other escaped character
      /// is an error.
      /// </summary>
      private char TranslateEscapedCharacter(char escapedCharacter) {
        if (escapedCharacter == _tokenizer._literalEnd
          || escapedCharacter == _tokenizer._literalStart
          || escapedCharacter == _tokenizer._alternateLiteralEnd
          || escapedCharacter == _tokenizer._alternateLiteralStart
          || escapedCharacter == _tokenizer._literalEscape) {
          return escapedCharacter;
        }
        if (escapedCharacter == _tokenizer._literalLinefeedCharacter) {
          return _tokenizer._linefeed;
        }
        Throw("Unknown escaped sequence found in literal.");
        return '\0';
      }

      #endregion

      #region ITokenReader
      /// <summary>
      /// Queued tokens are returned before new input is scanned. A queued null from Peek at end of
      /// input is returned as null.
      /// </summary>
      Token ITokenReader.Read() {
        if (_peekTokens.Count > 0) {
          _currentToken = _peekTokens.Dequeue();
        } else {
          _currentToken = ReadToken();
        }
        return _currentToken;
      }

      /// <summary>
      /// Throws at end of input or when the token's type is not in the list; the message names
      /// every expected type.
      /// </summary>
      Token ITokenReader.Read(params TokenType[] expectedTokenTypes) {
        var token = ((ITokenReader)this).Read();
        if (token == null) {
          Throw("Unexpected end of expression. Expected '" + string.Join(",", Array.ConvertAll(expectedTokenTypes, _typeToStringConverter)) + "'");
        }
        else if (expectedTokenTypes.Any(tokenType => tokenType == token.TokenType)) {
          return token;
        }
        var expecting = string.Join(",", Array.ConvertAll(expectedTokenTypes, _typeToStringConverter));
        Throw("Unexpected token of type '" + token.TokenType + "'. Expected '" + expecting + "'");
        return token;
      }

      /// <summary>
      /// Checks the token's type, and then its value against match when match is given.
      /// </summary>
      Token ITokenReader.Read(TokenType expectedTokenType, Predicate<string> match) {
        var token = ((ITokenReader)this).Read();
        if (token == null) {
          Throw("Unexpected end of expression. Expected '" + expectedTokenType + "'");
        }
        else if (expectedTokenType != token.TokenType) {
          Throw("Unexpected token of type '" + token.TokenType + "'. Expected '" + expectedTokenType + "'");
        } else if (match != null && !match(token.Value)) {
          Throw("Unexpected value for token '" + token.TokenType + "'.");
        }
        return token;
      }

      /// <summary>
      /// Reads ahead at most one token when the queue is empty; repeated calls return the same
      /// token until Read takes it.
      /// </summary>
      Token ITokenReader.Peek() {
        if (_peekTokens.Count == 0) {
          _peekTokens.Enqueue(ReadToken());
        }
        return _peekTokens.Peek();
      }

      bool ITokenReader.Is(params TokenType[] expectedTokenTypes) {
        var token = ((ITokenReader)this).Peek();
        if (token != null) {
          return expectedTokenTypes.Any(tokenType => tokenType == token.TokenType);        
        }
        // At end of input, TokenType.None in the expected list counts as a match, so None can
        // stand for "nothing more".
        return expectedTokenTypes.Any(tokenType => tokenType == TokenType.None);
      }

      bool ITokenReader.Is(TokenType expectedTokenType, Predicate<string> match) {
        var token = ((ITokenReader)this).Peek();
        if (token == null) {
          return false;
        }
        if (expectedTokenType != token.TokenType) {
          return false;
        }
        if (match != null && !match(token.Value)) {
          return false;
        }
        return true;
      }

      /// <summary>
      /// Reads from a required group start to the group end that balances it, counting nesting
      /// levels, and joins each token's RawValue, so the whitespace around tokens is kept. With
      /// excludeStartAndEnd set, the outermost pair is left out: "(a(b))" gives "a(b)".
      /// </summary>
      string ITokenReader.ReadGroup(bool excludeStartAndEnd) {
        _isReadGroup = true;
        try {
          using (var text = new StringWriter()) {
            // Tokens already queued by Peek before this call were classified outside read-group
            // mode.
            var token = ((ITokenReader)this).Read(TokenType.GroupStart);
            if (!excludeStartAndEnd && token != null) {
              text.Write(token.RawValue);
            }
            int groupLevel = 1;
            while (groupLevel > 0) {
              token = ((ITokenReader)this).Read();
              if (token == null) {
                Throw("Unexpected end of expression.");
              } else {
                // Only the closing mark of the outermost level, at groupLevel 1, is left out;
                // inner marks are kept.
                if (!excludeStartAndEnd || groupLevel != 1 || token.TokenType != TokenType.GroupEnd){
                  text.Write(token.RawValue);
                }
                if (token.TokenType == TokenType.GroupStart) {
                  groupLevel++;
                }
                else if (token.TokenType == TokenType.GroupEnd) {
                  groupLevel--;
                }
              }
            }
            return text.ToString();
          }
        }
        finally {
          // The flag is reset even when an error is thrown part-way through the group.
          _isReadGroup = false;
        }
      }

      #endregion
    }
  }
}
