using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using update.Lib.Contracts.Annotations;
using update.Lib.Web.Css.Model;

namespace update.Lib.Web.Css
{
  /// <summary>
  /// Parser for CSS.
  /// </summary>
  public class CssParser
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CssParser"/> class.
    /// </summary>
    public CssParser()
    {
      // Imports are resolved unless a caller turns this off.
      this.ResolveImports = true;
    }

    /// <summary>
    /// Gets or sets a value indicating whether imports should be resolved.
    /// </summary>
    public bool ResolveImports { get; set; }

    /// <summary>
    /// Gets or sets the warning action.
    /// </summary>
    public Action<string> WarningAction { get; set; }

    /// <summary>
    /// Reads the style sheet.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <returns>The style sheet.</returns>
    public StyleSheet ReadStyleSheet(TextReader reader)
    {
      var lexer = new CssLexer(reader) { WarningAction = WarningAction, SkipComments = true };

      return ReadStyleSheet(lexer);
    }

    /// <summary>
    /// Reads the style sheet.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <returns>The style sheet.</returns>
    [NotNull]
    public StyleSheet ReadStyleSheet(string fileName)
    {
      // The stream is disposed when parsing returns or throws, so the whole sheet is read inside
      // this block. The file name becomes the lexer's Uri.
      using (var reader = new FileStream(fileName, FileMode.Open, FileAccess.Read))
      {
        CssLexer lexer = new CssLexer(new StreamReader(reader)) { Uri = fileName, WarningAction = WarningAction, SkipComments = true };

        return ReadStyleSheet(lexer);
      }
    }

    /// <summary>
    /// Reads the style sheet.
    /// </summary>
    /// <param name="lexer">The CSS lexer.</param>
    /// <returns>The style sheet.</returns>
    [NotNull]
    public StyleSheet ReadStyleSheet(CssLexer lexer)
    {
      // Just start reading from the first token
      if (lexer.Token == null)
      {
        lexer.NextToken();
      }

      // Read all rules in the style sheet
      StyleSheet styleSheet = new StyleSheet();
      // Each branch must consume at least the token it starts on; the semicolon branch advances on
      // its own, so the loop always moves forward or throws.
      while (lexer.Token != null)
      {
        CssLexerToken token = lexer.Token;
        if (token.Type == LexerTokenType.AtRuleStart)
        {
          // Lists are created only when first needed, so a style sheet without rules, variables or
          // mix-ins leaves those properties null.
          if (styleSheet.Rules == null)
          {
            styleSheet.Rules = new List<Rule>();
          }

          styleSheet.Rules.Add(ReadAtRule(lexer));
        }
        else if (token.Type == LexerTokenType.Variable)
        {
          if (styleSheet.Variables == null)
          {
            styleSheet.Variables = new List<VariableRule>();
          }

          styleSheet.Variables.Add(ReadVariableRule(lexer));
        }
        else if (token.Type == LexerTokenType.Operator)
        {
          // At the top level '=' starts a mix-in definition and '*' starts a universal selector
          // rule; any other operator is an error.
          if (token.Value == "=")
          {
            if (styleSheet.MixIns == null)
            {
              styleSheet.MixIns = new List<MixInRule>();
            }

            styleSheet.MixIns.Add(ReadMixInRule(lexer));
          }
          else if (token.Value == "*")
          {
            if (styleSheet.Rules == null)
            {
              styleSheet.Rules = new List<Rule>();
            }

            styleSheet.Rules.Add(ReadRule(lexer));
          }
          else
          {
            throw new CssException(string.Format(
              CultureInfo.InvariantCulture, "{0}: Unexpected operator.", lexer.GetLocationString()));
          }
        }
        else if (token.Type == LexerTokenType.Identifier || token.Type == LexerTokenType.Dot || token.Type == LexerTokenType.Hash || token.Type == LexerTokenType.Colon)
        {
          if (styleSheet.Rules == null)
          {
            styleSheet.Rules = new List<Rule>();
          }

          styleSheet.Rules.Add(ReadRule(lexer));
        }
        else if (token.Type == LexerTokenType.Semicolon)
        {
          Warning(lexer, "Ignoring superfluous semi colon.");
          lexer.NextToken();
        }
        else
        {
          throw new CssException(string.Format(
            CultureInfo.InvariantCulture, "{0}: Unexpected token {1}.", lexer.GetLocationString(), token));
        }
      }

      return styleSheet;
    }

    /// <summary>
    /// Reads an at rule.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A rule.</returns>
    public AtRule ReadAtRule(CssLexer lexer)
    {
      lexer.Assert(LexerTokenType.AtRuleStart);
      string name = lexer.Expect(LexerTokenType.Identifier).Value;
      switch (name)
      {
        case "import":
          {
            return ReadImportRule(lexer);
          }
        case "media":
          {
            return ReadMediaRule(lexer);
          }
        default:
          {
            // Any at-rule whose name ends in "keyframes" goes to the keyframes reader, so prefixed
            // forms such as "-webkit-keyframes" are handled too. The lexer is still on the name
            // here, which ReadKeyFramesRule reads back as the rule name.
            if (name.EndsWith("keyframes", StringComparison.CurrentCulture))
            {
              return ReadKeyFramesRule(lexer);
            }
          }
          break;
      }

      // Import, media and keyframes rules read their own preamble. Every other at-rule must be
      // followed directly by a '{' body.
      lexer.NextToken();

      var rule = new AtRule { Name = name };
      ReadRuleBody(lexer, rule);

      return rule;
    }

    /// <summary>
    /// Reads a style attribute.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A enumerable list of key-value pairs.</returns>
    public IEnumerable<KeyValuePair<string, string>> ReadStyleAttribute(CssLexer lexer)
    {
      // Just start reading from the first token
      if (lexer.Token == null)
      {
        lexer.NextToken();
      }

      var rule = new Rule();
      ReadRuleDeclarations(lexer, rule);

      // No declarations leaves the list null, which yields an empty sequence.
      if (rule.Declarations == null)
      {
        yield break;
      }

      foreach (var declaration in rule.Declarations)
      {
        yield return new KeyValuePair<string, string>(declaration.Identifier.ToCss(), declaration.Values.ToCss());
      }
    }

    /// <summary>
    /// Reads the import rule.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A import rule.</returns>
    public ImportRule ReadImportRule(CssLexer lexer)
    {
      lexer.Assert(LexerTokenType.Identifier, "import");
      lexer.Expect(LexerTokenType.Function, "url");
      lexer.Expect(LexerTokenType.OpenParenthesis);
      var import = new ImportRule
      {
        Name = "import",
        Url = new UriIdentifier { Value = CssConverter.Unquote(lexer.Expect(LexerTokenType.Uri, LexerTokenType.String).Value) }
      };

      lexer.Expect(LexerTokenType.CloseParenthesis);
      lexer.NextToken();
      // Media types after the url are read as a comma list that must end in ';'. The break leaves
      // ';' as the current token for the check below.
      while (lexer.Token != null && lexer.Token.Type == LexerTokenType.Identifier)
      {
        if (import.MediaTypes == null)
        {
          import.MediaTypes = new List<string>();
        }

        import.MediaTypes.Add(lexer.Token.Value);

        lexer.Expect(LexerTokenType.Comma, LexerTokenType.Semicolon);
        if (lexer.Is(LexerTokenType.Semicolon))
        {
          break;
        }

        lexer.NextToken();
      }

      if (lexer.Is(LexerTokenType.Semicolon))
      {
        lexer.NextToken();
      }
      else
      {
        Warning(lexer, "Missing ';' in import rule.");
      }

      return import;
    }

    /// <summary>
    /// Reads the media rule.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A media rule.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "All Read...(...) methods should be similar. Not some static others not!")]
    public MediaRule ReadMediaRule(CssLexer lexer)
    {
      var media = new MediaRule { MediaTypes = new List<string>() };
      lexer.Assert(LexerTokenType.Identifier, "media");
      CssLexerToken token;
      // Media type names are collected until '{'. Every name must be followed by ',' or '{', and a
      // comma after the last name is allowed.
      while ((token = lexer.NextToken()) != null)
      {
        if (token.Type == LexerTokenType.Identifier)
        {
          media.MediaTypes.Add(token.Value);
        }

        token = lexer.Expect(LexerTokenType.Comma, LexerTokenType.RuleStart);
        if (token.Type != LexerTokenType.Comma)
        {
          if (token.Type == LexerTokenType.RuleStart)
          {
            break;
          }
        }
      }

      // The loop above leaves the lexer on '{', which is consumed here before the nested rules are
      // read.
      lexer.Consume(LexerTokenType.RuleStart);
      // Only style rules are allowed inside a media block: nested at-rules, variables and
      // declarations fail the selector-start check.
      while (lexer.Token != null && lexer.Token.Type != LexerTokenType.RuleEnd)
      {
        lexer.AssertSelectorStart();

        if (media.Rules == null)
        {
          media.Rules = new List<Rule>();
        }

        media.Rules.Add(ReadRule(lexer));
      }

      lexer.Consume(LexerTokenType.RuleEnd);

      return media;
    }

    /// <summary>
    /// Reads a keyframes rule.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A keyframes rule.</returns>
    public KeyFramesRule ReadKeyFramesRule(CssLexer lexer)
    {
      string name = lexer.Assert(LexerTokenType.Identifier).Value;
      string animationName = lexer.Expect(LexerTokenType.String, LexerTokenType.Identifier).Value;
      var rule = new KeyFramesRule { Name = name, AnimationName = animationName, KeyFrames = new List<KeyFrameRule>() };

      lexer.Expect(LexerTokenType.RuleStart);
      lexer.NextToken();

      while (lexer.Token != null && lexer.Token.Type != LexerTokenType.RuleEnd)
      {
        rule.KeyFrames.Add(ReadKeyFrameRule(lexer));
      }

      lexer.Consume(LexerTokenType.RuleEnd);

      return rule;
    }

    private KeyFrameRule ReadKeyFrameRule(CssLexer lexer)
    {
      IList<KeyFrameSelector> selectors = ReadKeyFrameSelectors(lexer);

      var rule = new KeyFrameRule { Selectors = selectors };
      ReadRuleBody(lexer, rule);

      return rule;
    }

    private static IList<KeyFrameSelector> ReadKeyFrameSelectors(CssLexer lexer)
    {
      var selectors = new List<KeyFrameSelector>();

      for (CssLexerToken token = lexer.Token; token != null; token = lexer.NextToken())
      {
        switch (token.Type)
        {
          case LexerTokenType.Identifier:
            {
              selectors.Add(new KeyFrameSelector { Identifier = token.Value });
              token = lexer.NextToken();
            }
            break;

          case LexerTokenType.Number:
            {
              // The number token carries no unit, so "%" is appended here and the following Unit
              // token is required to be "%". "50%" gives the selector "50%".
              selectors.Add(new KeyFrameSelector { Identifier = token.Value + "%" });
              lexer.Expect(LexerTokenType.Unit, "%");
              token = lexer.NextToken();
            }
            break;
        }

        // After an entry the lexer is on the token that follows it, so a comma continues the list
        // and the loop header skips it. Any other token ends the list and is left for
        // ReadRuleBody, which expects '{'. A token that is neither a name nor a number is not
        // consumed and ends the list the same way.
        if (token.Type != LexerTokenType.Comma)
        {
          break;
        }
      }

      return selectors;
    }

    /// <summary>
    /// Reads a mix-in rule.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A mix-in rule.</returns>
    public MixInRule ReadMixInRule(CssLexer lexer)
    {
      lexer.Assert(LexerTokenType.Operator, "=");
      // The name may arrive as a Function token when '(' follows it with no space, as in
      // "=name(@a)".
      var rule = new MixInRule { Name = lexer.Expect(LexerTokenType.Identifier, LexerTokenType.Function).Value };

      lexer.NextToken();
      if (lexer.Is(LexerTokenType.OpenParenthesis))
      {
        rule.Arguments = ReadMixInArguments(lexer);
      }

      ReadRuleBody(lexer, rule);

      return rule;
    }

    /// <summary>
    /// Reads the mix-in arguments.
    /// </summary>
    /// <param name="lexer">The lexer</param>
    /// <returns>A list of identifiers.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "All Read...(...) methods should be similar. Not some static others not!")]
    public IList<VariableIdentifier> ReadMixInArguments(CssLexer lexer)
    {
      var arguments = new List<VariableIdentifier>();
      lexer.Assert(LexerTokenType.OpenParenthesis);

      // Each pass reads a variable and then moves onto ',' or ')'. After a comma the loop checks
      // again for ')', so a trailing comma as in "(@a,)" ends the list without another argument.
      while (!lexer.Is(LexerTokenType.CloseParenthesis))
      {
        arguments.Add(new VariableIdentifier { Value = lexer.Expect(LexerTokenType.Variable).Value });
        lexer.Expect(LexerTokenType.Comma, LexerTokenType.CloseParenthesis);
      }

      lexer.Consume(LexerTokenType.CloseParenthesis);

      return arguments;
    }

    /// <summary>
    /// Reads the variable rule.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A variable rule.</returns>
    public VariableRule ReadVariableRule(CssLexer lexer)
    {
      string name = lexer.Assert(LexerTokenType.Variable).Value;
      lexer.Expect(LexerTokenType.Operator, "=");

      lexer.NextToken();
      Identifier value = ReadExpression(lexer);
      if (lexer.Is(LexerTokenType.Semicolon))
      {
        lexer.NextToken();
      }
      else
      {
        Warning(lexer, "Missing semicolon in variable declaration.");
      }

      return new VariableRule { Name = name, Value = value };
    }

    /// <summary>
    /// Reads the expression.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A identifier.</returns>
    public Identifier ReadExpression(CssLexer lexer)
    {
      Identifier value;

      if (lexer.Is(LexerTokenType.OpenParenthesis))
      {
        lexer.NextToken();
        value = ReadExpression(lexer);
        lexer.Consume(LexerTokenType.CloseParenthesis);
      }
      else if (lexer.Is(LexerTokenType.Function))
      {
        value = ReadFunctionIdentifier(lexer);
      }
      else
      {
        value = ReadConstantValue(lexer);
      }

      // Operators bind to the right with no precedence: "1 + 2 * 3" becomes 1 + (2 * 3) and "4 - 1
      // - 1" becomes 4 - (1 - 1).
      if (!lexer.Is(LexerTokenType.Operator))
      {
        return value;
      }

      // This branch returns null only if the lexer reports Operator while holding no token.
      if (lexer.Token == null)
      {
        return null;
      }

      var @operator = lexer.Token.Value;
      lexer.NextToken();

      return new ExpressionIdentifier { LeftValue = value, Operator = @operator, RightValue = ReadExpression(lexer) };
    }

    /// <summary>
    /// Reads a CSS rule.
    /// </summary>
    /// <param name="lexer">CSS lexer.</param>
    /// <returns>A rule.</returns>
    public Rule ReadRule(CssLexer lexer)
    {
      IList<Selector> selectors = ReadSelectors(lexer);
      var rule = new Rule { Selectors = selectors };

      ReadRuleBody(lexer, rule);

      return rule;
    }

    /// <summary>
    /// Reads a CSS Declaration.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A declaration.</returns>
    public Declaration ReadDeclaration(CssLexer lexer)
    {
      // Read the declaration name
      var declaration = new Declaration { Identifier = new Identifier { Value = lexer.Assert(LexerTokenType.Identifier).Value } };

      // Read the ':'
      lexer.Expect(LexerTokenType.Colon);

      // Read the value
      lexer.NextToken();
      declaration.Values = ReadDeclarationValues(lexer);

      return declaration;
    }

    /// <summary>
    /// Reads the declaration value.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A list of values.</returns>
    public IdentifierCollection ReadDeclarationValues(CssLexer lexer)
    {
      IdentifierCollection values = new IdentifierCollection();

      // Read a complete value list
      CssLexerToken token;
      while ((token = lexer.Token) != null)
      {
        if (token.Type == LexerTokenType.Semicolon)
        {
          break;
        }

        switch (token.Type)
        {
          case LexerTokenType.Number:
          // A Dot token starts a number without a leading zero, such as ".5", which
          // ReadNumberIdentifier turns into "0.5".
          case LexerTokenType.Dot:
            {
              values.Add(ReadNumberIdentifier(lexer));
              break;
            }

          case LexerTokenType.Color:
          case LexerTokenType.Hash:
            {
              values.Add(ReadColorIdentifier(lexer));
              break;
            }

          case LexerTokenType.Identifier:
            {
              values.Add(new Identifier { Value = token.Value });
              lexer.NextToken();
              break;
            }

          case LexerTokenType.Function:
            {
              string functionName = token.Value;
              lexer.Expect(LexerTokenType.OpenParenthesis);

              values.Add(new FunctionIdentifier { Value = functionName, Arguments = ReadFunctionArguments(lexer) });
              break;
            }

          case LexerTokenType.String:
            {
              values.Add(new StringIdentifier { Value = CssConverter.Unquote(token.Value) });
              lexer.NextToken();
              break;
            }

          case LexerTokenType.Variable:
            {
              values.Add(new VariableIdentifier { Value = token.Value });
              lexer.NextToken();
              break;
            }

          case LexerTokenType.Comma:
            {
              // Comma
              values.Add(new SeparatorIdentifier { Value = "," });
              lexer.NextToken();
              break;
            }

          case LexerTokenType.Important:
            {
              // Handle !important
              values.Add(new ImportantIdentifier { Value = token.Value });
              lexer.NextToken();
              break;
            }

          case LexerTokenType.OpenParenthesis:
            {
              Identifier expression = ReadExpression(lexer);
              // Only a real expression is marked as parenthesised. A lone value in parentheses,
              // such as "(5)", is added without its parentheses.
              if (expression is ExpressionIdentifier expressionIdentifier)
              {
                expressionIdentifier.EncloseInParenthesis = true;
              }

              values.Add(expression);
              break;
            }

          // Returning here leaves '}' unconsumed so that the caller's ReadRuleBody closes the
          // block. In strict mode the warning throws first.
          case LexerTokenType.RuleEnd:
            {
              Warning(lexer, "Missing semicolon in declaration value.");
              return values;
            }

          default:
            {
              throw new CssException(
                  string.Format(CultureInfo.InvariantCulture, "{0}: Invalid declaration. Unexpected token '{1}'.", lexer.GetLocationString(), token));
            }
        }
      }

      // Input that ends without ';' is a warning; otherwise the token here can only be the ';'
      // that broke the loop.
      if (lexer.Token == null)
      {
        Warning(lexer, "Missing ';' after declaration value.");
      }
      else
      {
        // Skip past the semicolon
        lexer.Consume(LexerTokenType.Semicolon);
      }

      return values;
    }

    /// <summary>
    /// Reads the color identifier.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A color identifier.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "All Read...(...) methods should be similar. Not some static others not!")]
    public ColorIdentifier ReadColorIdentifier(CssLexer lexer)
    {
      ColorIdentifier color;
      CssLexerToken token = lexer.Assert(LexerTokenType.Hash, LexerTokenType.Color);
      if (token.Type == LexerTokenType.Hash)
      {
        // A '#' token is followed by the colour digits, which the lexer may return as an
        // identifier ("#fff") or a number ("#123").
        color = new ColorIdentifier { Value = "#" + lexer.Expect(LexerTokenType.Identifier, LexerTokenType.Number).Value };
      }
      else
      {
        color = new ColorIdentifier { Value = token.Value };
      }

      lexer.NextToken();

      return color;
    }

    /// <summary>
    /// Reads the numeric identifier.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A numeric identifier.</returns>
    public NumberIdentifier ReadNumberIdentifier(CssLexer lexer)
    {
      bool isDot = lexer.Is(LexerTokenType.Dot);
      if (isDot)
      {
        // Skip the dot
        lexer.NextToken();
      }

      string value = lexer.Assert(LexerTokenType.Number).Value;
      if (isDot)
      {
        // ".5em" arrives as a dot, the number "5" and the unit "em", and becomes value "0.5" with
        // unit "em".
        value = "0." + value;
      }

      string unit = null;
      CssLexerToken unitToken = lexer.NextToken();
      if (unitToken != null && unitToken.Type == LexerTokenType.Unit)
      {
        unit = unitToken.Value;
        lexer.NextToken();

        // An unknown unit is still kept on the identifier. The warning only reports it, and it
        // throws in strict mode.
        if (!CssUnits.Names.Contains(unit))
        {
          Warning(lexer, $"Unknown unit '{unit}'.");
        }
      }

      return new NumberIdentifier { Value = value, Unit = unit };
    }

    /// <summary>
    /// Reads a dimension identifier.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>An identifier.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "All Read...(...) methods should be similar. Not some static others not!")]
    public NumberIdentifier ReadDimensionIdentifier(CssLexer lexer)
    {
      string value = lexer.Assert(LexerTokenType.Number).Value;
      lexer.NextToken();

      string unit;
      // Scans backwards from the last character while it is a lower-case letter or '%'. For "12px"
      // the scan stops at '2', so start becomes 2, giving value "12" and unit "px"; for "50%" it
      // gives "50" and "%"; for "12" unitLength stays 0 and unit is null.
      int start = value.Length - 1;

      int unitLength = 0;
      for (; start >= 0; start--)
      {
        char ch = value[start];
        if ((ch >= 'a' && ch <= 'z') || ch == '%')
        {
          ++unitLength;
          continue;
        }

        break;
      }

      // The loop leaves start on the last non-unit character, or -1 when the whole token is
      // letters, so stepping forward once makes start the first unit character. An all-letter
      // token such as "em" yields an empty value and unit "em".
      start++;

      unit = unitLength <= 0 ? null : value.Substring(start);
      value = unitLength <= 0 ? value : value.Substring(0, start);

      return new NumberIdentifier { Value = value, Unit = unit };
    }

    /// <summary>
    /// Reads a mix-In declaration.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A mix-in declaration.</returns>
    public MixInDeclaration ReadMixInDeclaration(CssLexer lexer)
    {
      lexer.Assert(LexerTokenType.Operator, "=");
      var declaration = new MixInDeclaration
      {
        Identifier = new Identifier(lexer.Expect(LexerTokenType.Identifier, LexerTokenType.Function).Value)
      };

      lexer.NextToken();
      // Arguments are optional, and the mix-in call must end in ';'.
      if (lexer.Is(LexerTokenType.OpenParenthesis))
      {
        declaration.Values = ReadFunctionArguments(lexer);
      }

      lexer.Consume(LexerTokenType.Semicolon);

      return declaration;
    }

    /// <summary>
    /// Reads a function identifier.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>An identifier.</returns>
    public FunctionIdentifier ReadFunctionIdentifier(CssLexer lexer)
    {
      var identifier = new FunctionIdentifier { Value = lexer.Assert(LexerTokenType.Function).Value  };

      lexer.Expect(LexerTokenType.OpenParenthesis);
      identifier.Arguments = ReadFunctionArguments(lexer);

      return identifier;
    }

    /// <summary>
    /// Reads a function argument list.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A list of argument identifiers.</returns>
    public IdentifierCollection ReadFunctionArguments(CssLexer lexer)
    {
      IdentifierCollection values = new IdentifierCollection();

      lexer.Assert(LexerTokenType.OpenParenthesis);
      lexer.NextToken();

      // The outer loop builds one argument per pass; the inner loop collects its space-separated
      // parts until ',' or ')'.
      while (lexer.Token != null && lexer.Token.Type != LexerTokenType.CloseParenthesis)
      {
        var value = new IdentifierList();

        while (lexer.Token != null)
        {
          CssLexerToken token = lexer.Token;
          if (token.Type == LexerTokenType.CloseParenthesis)
          {
            break;
          }

          Identifier identifier;

          switch (token.Type)
          {
            case LexerTokenType.Function:
              {
                var name = token.Value;
                lexer.Expect(LexerTokenType.OpenParenthesis);
                identifier = new FunctionIdentifier { Value = name, Arguments = ReadFunctionArguments(lexer) };
                break;
              }
            default:
              lexer.Assert(
                LexerTokenType.Identifier,
                LexerTokenType.String,
                LexerTokenType.Number,
                LexerTokenType.Operator,
                LexerTokenType.Hash,
                LexerTokenType.Variable,
                LexerTokenType.Uri);
              // ReadExpression is used so that arithmetic like "@x * 2" can appear inside an
              // argument. The type check above only limits how an argument may start.
              identifier = ReadExpression(lexer);

              break;
          }

          value.Items.Add(identifier);

          if (lexer.Token != null && lexer.Token.Type == LexerTokenType.Comma)
          {
            // We reached a comma, we're done with this argument, goto the next argument
            lexer.NextToken();
            break;
          }
        }

        // If we found something, add it to the arguments
        if (value.Items.Count > 1)
        {
          values.Add(value);
        }
        else if (value.Items.Count == 1)
        {
          values.Add(value.Items[0]);
        }
      }

      // Skip the close parenthesis workflow
      lexer.Consume(LexerTokenType.CloseParenthesis);
      return values;
    }

    /// <summary>
    /// Reads a function value.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>The identifier.</returns>
    public Identifier ReadFunctionArgument(CssLexer lexer)
    {
      // Value:
      // <rgb> | <color> | <string> | <uri> | <identifier> | <function> | <variable>

      Identifier identifier;

      CssLexerToken token = lexer.Token;
      if (token == null)
      {
        throw new CssException(
          string.Format(
            CultureInfo.InvariantCulture, "{0}: Invalid function argument. Unexpected end of input.", lexer.GetLocationString()));
      }

      switch (token.Type)
      {
        case LexerTokenType.Number:
          // Identifier
          identifier = ReadNumberIdentifier(lexer);
          break;

        case LexerTokenType.String:
          // String
          identifier = new StringIdentifier { Value = CssConverter.Unquote(token.Value) };
          lexer.NextToken();
          break;

        case LexerTokenType.Hash:
          identifier = ReadColorIdentifier(lexer);
          break;

        case LexerTokenType.Identifier:
          var identifierValue = token.Value;
          lexer.NextToken();
          // An identifier directly followed by '(' is read as a function call with its own
          // arguments.
          if (!lexer.Is(LexerTokenType.OpenParenthesis))
          {
            identifier = new Identifier
                             {
                               Value = identifierValue
                             };
          }
          else
          {
            identifier = new FunctionIdentifier
            {
              Value = identifierValue,
              Arguments = ReadFunctionArguments(lexer)
            };
          }

          break;

        case LexerTokenType.Variable:
          identifier = new VariableIdentifier { Value = token.Value };
          lexer.NextToken();
          break;

        default:
          throw new CssException(
              string.Format(
                  CultureInfo.InvariantCulture,
                  "{0}: Invalid function argument. Unexpected token '{1}'.",
                  lexer.GetLocationString(),
                  token));
      }

      return identifier;
    }

    /// <summary>
    /// Reads a constant value.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>The identifier.</returns>
    public Identifier ReadConstantValue(CssLexer lexer)
    {
      Identifier identifier;

      CssLexerToken token = lexer.Token;
      if (token == null)
      {
        throw new CssException(
          string.Format(
            CultureInfo.InvariantCulture, "{0}: Invalid variable value. Unexpected end of input.", lexer.GetLocationString()));
      }

      switch (token.Type)
      {
        case LexerTokenType.Number:
          {
            // Identifier
            identifier = ReadNumberIdentifier(lexer);
            break;
          }
        case LexerTokenType.String:
          {
            // String
            identifier = new StringIdentifier { Value = CssConverter.Unquote(token.Value) };
            lexer.NextToken();
            break;
          }

        case LexerTokenType.Color:
        case LexerTokenType.Hash:
          {
            identifier = ReadColorIdentifier(lexer);
            break;
          }

        case LexerTokenType.Identifier:
          {
            var identifierValue = token.Value;
            lexer.NextToken();
            if (!lexer.Is(LexerTokenType.OpenParenthesis))
              {
                identifier = new Identifier
                                   {
                                     Value = identifierValue
                                   };
              }
            else
              {
                identifier = new FunctionIdentifier
                {
                  Value = identifierValue,
                  Arguments = ReadFunctionArguments(lexer)
                };
              }

            break;
          }

        case LexerTokenType.Variable:
          {
            identifier = new VariableIdentifier { Value = token.Value };
            lexer.NextToken();
            break;
          }

        case LexerTokenType.Uri:
          {
            identifier = new UriIdentifier { Value = token.Value };
            lexer.NextToken();
            break;
          }

        default:
          throw new CssException(
              string.Format(
                  CultureInfo.InvariantCulture,
                  "{0}: Invalid variable value. Unexpected token '{1}'.",
                  lexer.GetLocationString(),
                  token));
      }

      return identifier;
    }

    /// <summary>
    /// Reads a selectors.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A list of selectors.</returns>
    [NotNull]
    public IList<Selector> ReadSelectors(CssLexer lexer)
    {
      // Bodyless rule
      if (lexer.Is(LexerTokenType.RuleStart))
      {
        return new List<Selector>();
      }

      var selectors = new List<Selector>
      {
            // Read the first selector
            this.ReadSelector(lexer)
      };

      while (lexer.Token != null)
      {
        CssLexerToken token = lexer.Token;

        // Do we have multiple selectors?
        if (token.Type == LexerTokenType.Comma)
        {
          // Read the next selector
          lexer.NextToken();
          selectors.Add(this.ReadSelector(lexer));
          continue;
        }

        // Got the start of rule content
        if (token.Type == LexerTokenType.RuleStart)
        {
          break;
        }

        // A selector may be followed only by ',' or '{'; anything else ends the rule.
        throw new CssException(
            string.Format(CultureInfo.InvariantCulture, "{0}: Invalid selectors declaration. Unexpected token '{1}'.", lexer.GetLocationString(), token));
      }

      return selectors;
    }

    /// <summary>
    /// Reads a selector.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>The selector.</returns>
    public Selector ReadSelector(CssLexer lexer)
    {
      var selector = new Selector();

      CssLexerToken token = lexer.Token;

      if (lexer.Is(LexerTokenType.Hash))
      {
        // Read the id
        selector.Id = lexer.Expect(LexerTokenType.Identifier).Value;
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.Dot))
      {
        // Read the class
        selector.Class = lexer.Expect(LexerTokenType.Identifier).Value;
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.ParentSelector))
      {
        selector.ParentLinkType = ParentSelectorLinkType.Parent;
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.Colon))
      {
        // Read the pseudo type
        // Reads both pseudo classes and pseudo elements
        lexer.Consume(LexerTokenType.Colon);
        // A second colon means a pseudo element ("::before"); a single colon means a pseudo class.
        // ReadPseudoElement consumes that remaining colon itself.
        if (lexer.Is(LexerTokenType.Colon))
        {
          selector.PseudoElements.Add(ReadPseudoElement(lexer));
        }
        else
        {
          selector.PseudoClasses.Add(ReadPseudoClass(lexer));
        }
      }
      else if (lexer.Is(LexerTokenType.Operator, "*"))
      {
        selector.Tag = "*";
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.Identifier))
      {
        string tag = lexer.Assert(LexerTokenType.Identifier).Value;

        // Read class name with tag
        int dotIndex = tag.IndexOf('.');
        // A tag may arrive as one identifier with a dot inside it, as in "div.note", so it is
        // split here into tag "div" and class "note". Only the first dot splits: "a.b.c" gives
        // class "b.c".
        if (dotIndex >= 0)
        {
          selector.Class = tag.Substring(dotIndex + 1);
          selector.Tag = tag.Substring(0, dotIndex);
        }
        else
        {
          // Read the tag
          selector.Tag = tag;
        }

        lexer.NextToken();

        // Don't read attributes, since it should be handled by the base code
      }

      // The loop keeps going past attribute selectors, pseudo parts and combinators until '{' or
      // ',' ends the selector. Each combinator reads the rest recursively, so "a > b c" gives a
      // chain a -> b -> c where each Next carries its own link type.
      do
      {
        token = lexer.Token;
        if (token == null)
        {
          // In a do-while, continue jumps to the condition, so a null token ends the loop through
          // EndOfInput instead of spinning.
          continue;
        }

        if (token.Type == LexerTokenType.AttributeSelectorStart)
        {
          // Read the attribute selector
          if (selector.Attributes == null)
          {
            selector.Attributes = new List<AttributeSelector>();
          }

          selector.Attributes.Add(ReadAttributeSelector(lexer));

          // continue with the loop
          continue;
        }

        if (token.Type == LexerTokenType.Colon)
        {
          // Read the pseudo type
          // Reads both pseudo classes and pseudo elements
          lexer.Consume(LexerTokenType.Colon);
          if (lexer.Is(LexerTokenType.Colon))
          {
            selector.PseudoElements.Add(ReadPseudoElement(lexer));
          }
          else
          {
            selector.PseudoClasses.Add(ReadPseudoClass(lexer));
          }
          continue;
        }

        // Did we get a child parent selector (>)?
        if (token.Type == LexerTokenType.Operator
            && token.Value == ">")
        {
          // Read the next selector
          lexer.NextToken();
          Selector next = ReadSelector(lexer);
          next.ParentLinkType = ParentSelectorLinkType.Child;
          selector.Next = next;
          continue;
        }

        // Did we get a sibling parent selector (+)?
        if (token.Type == LexerTokenType.Operator
            && token.Value == "+")
        {
          // Read the next selector
          lexer.NextToken();
          Selector next = ReadSelector(lexer);
          next.ParentLinkType = ParentSelectorLinkType.AdjacentSibling;
          selector.Next = next;
          continue;
        }

        // Did we get a sibling parent selector (~)?
        if (token.Type == LexerTokenType.Operator
            && token.Value == "~")
        {
          // Read the next selector
          lexer.NextToken();
          Selector next = ReadSelector(lexer);
          next.ParentLinkType = ParentSelectorLinkType.Sibling;
          selector.Next = next;
          continue;
        }

        // Did we get a descendant parent selector (whitespace)?
        if (token.Type == LexerTokenType.Identifier
            || token.Type == LexerTokenType.Hash
            || token.Type == LexerTokenType.Dot
            || lexer.Is(LexerTokenType.Operator, "*"))
        {
          // The next selector is a descendant
          // Read the next selector
          Selector next = ReadSelector(lexer);
          next.ParentLinkType = ParentSelectorLinkType.Descendant;
          selector.Next = next;
          continue;
        }

        // Did we reach the end?
        if (token.Type == LexerTokenType.RuleStart
            || token.Type == LexerTokenType.Comma)
        {
          break;
        }

        if (token.Type == LexerTokenType.ParentSelector)
        {
          lexer.NextToken();
          Selector next = ReadSelector(lexer);
          next.ParentLinkType = ParentSelectorLinkType.Parent;
          selector.Next = next;
          continue;
        }

        // Whitespace tokens are skipped without advancing here, so the lexer must never stop on a
        // Whitespace token at this point.
        if (token.Type != LexerTokenType.Whitespace)
        {
          throw new CssException(
              string.Format(CultureInfo.InvariantCulture, "{0}: Invalid selector declaration. Unexpected token '{1}'.", lexer.GetLocationString(), token));
        }
      }
      while (!lexer.EndOfInput);

      return selector;
    }

    /// <summary>
    /// Reads the pseudo class element.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>The type.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "All Read...(...) methods should be similar. Not some static others not!")]
    public string ReadPseudoElement(CssLexer lexer)
    {
      // Read the optional first ':'
      if (lexer.Is(LexerTokenType.Colon))
      {
        // Both colons are optional, so "before", ":before" and "::before" all read the same name.
        lexer.Consume(LexerTokenType.Colon);
      }

      // Read the optional second ':'
      if (lexer.Is(LexerTokenType.Colon))
      {
        lexer.Consume(LexerTokenType.Colon);
      }

      string pseudoElement = lexer.Assert(LexerTokenType.Identifier).Value;
      lexer.NextToken();

      return pseudoElement;
    }

    /// <summary>
    /// Reads the pseudo class.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>The pseudo class.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "All Read...(...) methods should be similar. Not some static others not!")]
    public PseudoClass ReadPseudoClass(CssLexer lexer)
    {
      // Read the optional first ':'
      if (lexer.Is(LexerTokenType.Colon))
      {
        lexer.Consume(LexerTokenType.Colon);
      }

      string pseudoClassName;
      string pseudoClassArgument = null;
      if (lexer.Is(LexerTokenType.Function))
      {
        // Function pseudo class
        pseudoClassName = lexer.Token.Value;
        lexer.NextToken();

        // Two special functions, not, and lang:
        // http://www.w3.org/TR/css3-selectors/#negation
        // http://www.w3.org/TR/CSS2/selector.html#lang
        if (!lexer.Is(LexerTokenType.OpenParenthesis))
        {
          return new PseudoClass(pseudoClassName) { Argument = pseudoClassArgument };
        }

        // An empty string, not null, marks a function pseudo class with parentheses, so "not()"
        // keeps an empty argument while a bare function token keeps null.
        pseudoClassArgument = string.Empty;

        // Read the parenthesis and all the arguments
        for (CssLexerToken token = lexer.Consume(LexerTokenType.OpenParenthesis); token != null && token.Type != LexerTokenType.CloseParenthesis; token = lexer.NextToken())
        {
          // The argument is rebuilt by joining token values with nothing between them, so any
          // whitespace that the lexer did not return as a token is lost: "nth-child(2n + 1)"
          // becomes "2n+1" only if the spaces never reach here as tokens.
          pseudoClassArgument += token.Value;
        }

        // Skip past the close parenthesis
        lexer.Consume(LexerTokenType.CloseParenthesis);
      }
      else
      {
        // Standard pseudo class
        pseudoClassName = lexer.Assert(LexerTokenType.Identifier).Value;
        lexer.NextToken();
      }

      return new PseudoClass(pseudoClassName) { Argument = pseudoClassArgument };
    }

    /// <summary>
    /// Reads the attribute selector.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>A attribute selector.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "All Read...(...) methods should be similar. Not some static others not!")]
    public AttributeSelector ReadAttributeSelector(CssLexer lexer)
    {
      lexer.Assert(LexerTokenType.AttributeSelectorStart);
      var region = new AttributeSelector { LeftValue = new Identifier { Value = lexer.Expect(LexerTokenType.Identifier).Value } };

      lexer.NextToken();

      // Just the identifier
      if (lexer.Is(LexerTokenType.AttributeSelectorEnd))
      {
        lexer.Consume(LexerTokenType.AttributeSelectorEnd);
        return region;
      }

      // An attribute operator must be followed by an identifier or a quoted string, which is
      // unquoted: [lang|="en"] gives RightValue "en".
      region.Operator = lexer.Assert(LexerTokenType.Operator).Value;

      CssLexerToken token = lexer.Expect(LexerTokenType.Identifier, LexerTokenType.String);
      switch (token.Type)
      {
        case LexerTokenType.String:
          {
            region.RightValue = new StringIdentifier { Value = CssConverter.Unquote(token.Value) };
            break;
          }

        case LexerTokenType.Identifier:
          {
            region.RightValue = new Identifier { Value = token.Value };
            break;
          }
      }

      lexer.Expect(LexerTokenType.AttributeSelectorEnd);
      lexer.NextToken();

      return region;
    }

    /// <summary>
    /// Reads the rule declarations.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <param name="rule">The rule.</param>
    public void ReadRuleDeclarations([NotNull] CssLexer lexer, [NotNull] RuleBase rule)
    {
      // Read the declarations in the body
      while (!lexer.EndOfInput)
      {
        if (lexer.Is(LexerTokenType.RuleEnd))
        {
          break;
        }

        // A declaration always starts with an identifier or '=', so any of these tokens can only
        // begin a nested rule. '*' and '/' are included here because ReadParentLinkType and
        // ReadSelector give them a meaning in nested rules.
        if (lexer.Is(LexerTokenType.Hash)
            || lexer.Is(LexerTokenType.Dot)
            || lexer.Is(LexerTokenType.ParentSelector)
            || lexer.Is(LexerTokenType.AttributeSelectorStart)
            || lexer.Is(LexerTokenType.Operator, ">")
            || lexer.Is(LexerTokenType.Operator, "+")
            || lexer.Is(LexerTokenType.Operator, "~")
            || lexer.Is(LexerTokenType.Operator, "/")
            || lexer.Is(LexerTokenType.Operator, "*"))
        {
          // Parse a child rule
          ReadChildRule(lexer, rule);
          continue;
        }

        // Did we get a mix-in declaration?
        if (lexer.Is(LexerTokenType.Operator, "="))
        {
          if (rule.Declarations == null)
          {
            rule.Declarations = new List<DeclarationBase>();
          }

          rule.Declarations.Add(this.ReadMixInDeclaration(lexer));
          continue;
        }

        // Expect an identifier
        string identifier = lexer.Assert(LexerTokenType.Identifier).Value;
        lexer.NextToken();

        // Is it a regular declaration?
        // Which means we've got ':' or '='.
        if (lexer.Is(LexerTokenType.Operator, "=")
            || lexer.Is(LexerTokenType.Colon))
        {
          if (lexer.Is(LexerTokenType.Operator, "="))
          {
            // '=' after a property name is accepted as ':' only in lenient mode, because Warning
            // throws otherwise.
            Warning(lexer, "Treating unexpected operator '=' as ':'!");
            lexer.Consume(LexerTokenType.Operator);
          }
          else
          {
            lexer.Consume(LexerTokenType.Colon);
          }

          if (rule.Declarations == null)
          {
            rule.Declarations = new List<DeclarationBase>();
          }

          IdentifierCollection values = ReadDeclarationValues(lexer);
          rule.Declarations.Add(
              new Declaration { Identifier = new Identifier(identifier), Values = values });
          continue;
        }

        // We got an unexpected character
        // It might be a descendant child
        this.ReadChildRule(lexer, rule, identifier);
      }
    }

    /// <summary>
    /// Warnings the specified lexer.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <param name="format">The format.</param>
    private void Warning(CssLexer lexer, string format)
    {
      string location = lexer.GetLocationString();
      string message = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", location, format);

      // In strict mode every warning becomes a CssException, so each Warning call in this class is
      // a hard error unless the lexer is lenient.
      if (!lexer.IsLenient)
      {
        throw new CssException(message);
      }

      // Report warnings in lenient mode
      this.WarningAction?.Invoke(message);
    }

    /// <summary>
    /// Reads a rule body.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <param name="rule">The rule.</param>
    private void ReadRuleBody(CssLexer lexer, RuleBase rule)
    {
      // Should consume the start token
      lexer.Consume(LexerTokenType.RuleStart);
      this.ReadRuleDeclarations(lexer, rule);
      lexer.Consume(LexerTokenType.RuleEnd);
    }

    /// <summary>
    /// Reads a child rule.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <param name="parent">The parent rule.</param>
    /// <param name="tag">The tag.</param>
    private void ReadChildRule(CssLexer lexer, RuleBase parent, string tag = null)
    {
      Rule childRule;

      // Do we have a tag preprocessed tag?
      if (!string.IsNullOrEmpty(tag))
      {
        // A comma right after the tag ends its selector, as in "a, c { }".
        bool tagOnly = lexer.Is(LexerTokenType.Comma);
        var selectors = ReadSelectors(lexer);
        // The tag was already read by ReadRuleDeclarations, so it becomes the head of the first
        // selector here, and the selectors after the first comma follow as read: "a b, c { }"
        // gives "a b" and "c".
        var subSelector = new Selector { Tag = tag, ParentLinkType = ParentSelectorLinkType.Descendant, Next = selectors.Count > 0 && !tagOnly ? selectors[0] : null };
        if (selectors.Count > 0)
        {
          selectors[0] = subSelector;
        }
        else
        {
          selectors.Add(subSelector);
        }

        childRule = new Rule { Selectors = selectors };
        ReadRuleBody(lexer, childRule);
      }
      else
      {
        ParentSelectorLinkType type = ReadParentLinkType(lexer);
        // After '&' the parent itself may be followed directly by a pseudo class or '{', so the
        // selector-start check only applies to the other link types.
        if (type != ParentSelectorLinkType.Parent)
        {
          lexer.AssertSelectorStart();
        }

        // Do not allow bodyless rules inside parent selectors
        childRule = ReadRule(lexer);
        // ReadRule starts with ReadSelectors, which returns an empty list when the token is
        // already '{'. In that case a bare selector is added so that the link type is kept.
        if (childRule.Selectors.Count == 0)
        {
          childRule.Selectors.Add(new Selector());
        }

        childRule.Selectors[0].ParentLinkType = type;
      }

      childRule.Parent = parent;
      if (parent.Children == null)
      {
        parent.Children = new List<RuleBase>();
      }

      parent.Children.Add(childRule);

      // Skip past a optional semicolon after a block rule (SCSS-style)
      if (lexer.Is(LexerTokenType.Semicolon))
      {
        lexer.NextToken();
      }
    }

    /// <summary>
    ///  Reads the parent link type.
    /// </summary>
    /// <param name="lexer">The lexer.</param>
    /// <returns>The link type.</returns>
    private static ParentSelectorLinkType ReadParentLinkType(CssLexer lexer)
    {
      // With no operator the link is descendant. Each recognised operator or '&' is consumed
      // before the selector is read.
      ParentSelectorLinkType type = ParentSelectorLinkType.Descendant;
      if (lexer.Is(LexerTokenType.Operator, "+"))
      {
        type = ParentSelectorLinkType.AdjacentSibling;
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.Operator, ">"))
      {
        type = ParentSelectorLinkType.Child;
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.Operator, "~"))
      {
        type = ParentSelectorLinkType.Sibling;
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.Operator, "/"))
      {
        // '/' is taken as a nested descendant link, a separate type from the plain descendant
        // link.
        type = ParentSelectorLinkType.NestedDescendant;
        lexer.NextToken();
      }
      else if (lexer.Is(LexerTokenType.ParentSelector))
      {
        type = ParentSelectorLinkType.Parent;
        lexer.NextToken();
      }

      return type;
    }
  }
}
