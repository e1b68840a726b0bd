/*
 * Extension methods that let a CSS parser test, require and step past the tokens of a CssLexer.
 * The Is overloads only test the current token and never throw. The Assert overloads throw
 * CssException when the current token is missing or has the wrong type or value, and otherwise
 * return it. Expect advances first and then asserts, so it checks the next token. Consume asserts
 * first and then advances, returning the token that follows. Every error message starts with
 * GetLocationString and is formatted with the invariant culture.
 */
using System;
using System.Globalization;
using System.Linq;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Web.Css {
  public static class CssLexerExtensions {
    public static bool Is([NotNull] this CssLexer lexer, LexerTokenType tokenType) {
      return lexer.Token != null && lexer.Token.Type == tokenType;
    }

    /// <summary>
    /// The value must match exactly and with case, since the comparison is ordinal: "Foo" does not
    /// match "foo".
    /// </summary>
    public static bool Is([NotNull] this CssLexer lexer, LexerTokenType tokenType, string value) {
      return lexer.Token != null && lexer.Token.Type == tokenType && string.Compare(lexer.Token.Value, value, StringComparison.Ordinal) == 0;
    }

    public static bool Is([NotNull] this CssLexer lexer, params LexerTokenType[] tokenTypes) {
      return Is(lexer.Token, tokenTypes);
    }

    /// <summary>
    /// This overload takes a null token and returns false for it, so callers can pass lexer.Token
    /// directly. An empty tokenTypes array also gives false.
    /// </summary>
    public static bool Is([CanBeNull] this CssLexerToken token, params LexerTokenType[] tokenTypes) {
      return token != null && tokenTypes.Contains(token.Type);
    }

    [NotNull]
    public static CssLexerToken Assert([NotNull] this CssLexer lexer, LexerTokenType tokenType) {
      var t = lexer.Token;
      if (t == null)
        throw new CssException(string.Format(CultureInfo.InvariantCulture, 
          "{0}: Unexpected end of input while looking for {1}.", GetLocationString(lexer), tokenType));

      if (!t.Is(tokenType))
        throw new CssException(string.Format(CultureInfo.InvariantCulture, 
          "{0}: Unexpected token! Expected {1}, had {2}.", GetLocationString(lexer), tokenType, TokenType(lexer)));

      return t;
    }

    [NotNull]
    public static CssLexerToken Assert([NotNull] this CssLexer lexer, params LexerTokenType[] tokenTypes) {
      var t = lexer.Token;
      if (t == null)
        throw new CssException(string.Format(CultureInfo.InvariantCulture, 
          "{0}: Unexpected end of input while looking for one of {1}.", GetLocationString(lexer),
          string.Join(",", tokenTypes.Select(x => x.ToString()))));

      // The expected types are joined with commas in the message, for example "Hash,Dot".
      if (!t.Is(tokenTypes))
        throw new CssException(string.Format(CultureInfo.InvariantCulture, 
          "{0}: Unexpected token! Expected one of {1}, had {2}.", GetLocationString(lexer),
          string.Join(",", tokenTypes.Select(x => x.ToString())), TokenType(lexer)));

      return t;
    }


    [NotNull]
    public static CssLexerToken AssertSelectorStart([NotNull] this CssLexer lexer) {
      var t = lexer.Token;
      if (t == null)
        throw new CssException(string.Format(CultureInfo.InvariantCulture,
          "{0}: Unexpected end of input while looking for a selector.", GetLocationString(lexer)));

      // A selector may start with a hash, dot, identifier, parent selector or attribute start. It
      // may also start with the universal selector, which arrives as an Operator token with value
      // "*". Any other operator is rejected.
      if (!t.Is(LexerTokenType.Hash, LexerTokenType.Dot,
                    LexerTokenType.Identifier, LexerTokenType.ParentSelector,
                    LexerTokenType.AttributeSelectorStart) && (!t.Is(LexerTokenType.Operator) || t.Value != "*")) {
        throw new CssException(string.Format(CultureInfo.InvariantCulture, 
          "{0}: Unexpected token! Expected the start of a selector, had {1} '{2}'.", 
          GetLocationString(lexer), t.Type, t.Value));
      }

      return t;
    }

    [NotNull]
    public static CssLexerToken Assert([NotNull] this CssLexer lexer, LexerTokenType tokenType, string value) {
      var t = lexer.Token;
      if (t == null)
        throw new CssException(string.Format(CultureInfo.InvariantCulture, 
          "{0}: Unexpected end of input while looking for {1} '{2}'.", GetLocationString(lexer), tokenType, value));

      // Both type and value must match, and the value is compared ordinally. The message shows the
      // type and value that were expected and the ones that were found.
      if (t.Type != tokenType || string.Compare(t.Value, value, StringComparison.Ordinal) != 0)
        throw new CssException(string.Format(CultureInfo.InvariantCulture, 
          "{0}: Unexpected token! Expected {1} '{2}', had {3} '{4}'.", 
          GetLocationString(lexer), tokenType, value, t.Type, t.Value));

      return t;
    }

    [NotNull]
    public static CssLexerToken Expect([NotNull] this CssLexer lexer, LexerTokenType tokenType) {
      // The lexer advances before the check, so the token that was current is passed over without
      // being tested. The returned token is the new current one.
      lexer.NextToken();
      return Assert(lexer, tokenType);
    }

    [NotNull]
    public static CssLexerToken Expect([NotNull] this CssLexer lexer, params LexerTokenType[] tokenTypes) {
      lexer.NextToken();
      return Assert(lexer, tokenTypes);
    }

    [NotNull]
    public static CssLexerToken Expect([NotNull] this CssLexer lexer, LexerTokenType tokenType, string value) {
      lexer.NextToken();
      return Assert(lexer, tokenType, value);
    }

    [CanBeNull]
    public static CssLexerToken Consume([NotNull] this CssLexer lexer, LexerTokenType tokenType) {
      // The current token is checked and then the lexer advances. The result is the token after
      // the checked one, which the annotation allows to be null at end of input.
      Assert(lexer, tokenType);
      return lexer.NextToken();
    }

    [CanBeNull]
    public static CssLexerToken Consume([NotNull] this CssLexer lexer, params LexerTokenType[] tokenTypes) {
      Assert(lexer, tokenTypes);
      return lexer.NextToken();
    }

    [CanBeNull]
    public static CssLexerToken Consume(this CssLexer lexer, LexerTokenType tokenType, string value) {
      Assert(lexer, tokenType, value);
      return lexer.NextToken();
    }

    /// <summary>
    /// With no current token, only the Uri is given. Otherwise the format is Uri(line:char), such
    /// as "a.css(3:7)". A null Uri becomes "unknown", and a missing start position gives "?" for
    /// each part.
    /// </summary>
    public static string GetLocationString(this CssLexer lexer) {
      var t = lexer.Token;
      return t == null ? lexer.Uri ?? "unknown" 
        : $"{lexer.Uri ?? "unknown"}({t.Start?.LineNo.ToString(CultureInfo.InvariantCulture) ?? "?"}:{t.Start?.CharPos.ToString(CultureInfo.InvariantCulture) ?? "?"})";
    }

    /// <summary>
    /// This gives "&lt;unknown&gt;" when there is no token, so an error message can always be
    /// built.
    /// </summary>
    static string TokenType(CssLexer lexer) { return lexer.Token != null ? lexer.Token.Type.ToString() : "<unknown>"; }
  }
}
