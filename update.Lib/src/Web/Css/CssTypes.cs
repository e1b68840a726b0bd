namespace update.Lib.Web.Css
{
    /// <summary>
    /// Receives the parts of a style sheet; <see cref="CssWriter"/> writes them as text.
    /// </summary>
    public interface ICssWriter
    {
        void WriteRuleStart();

        void WriteRuleEnd();

        void WriteIdentifier(string identifier);

        void WriteAttributeSelectorStart();

        void WriteAttributeSelectorEnd();

        void WriteOperator(string @operator);

        void WriteSeparator(string separator);

        void WriteExpressionStart();

        void WriteExpressionEnd();

        void WriteFunctionArgumentStart();

        void WriteFunctionArgumentEnd();

        void WriteDimension(string value, string unit);

        void WriteComment(string value);

        void WriteString(string value);

        void WriteSelector(string tag, string @class, string id);
    }

    /// <summary>
    /// A part of the CSS model that writes itself to an <see cref="ICssWriter"/>.
    /// </summary>
    public interface ICssSerializable
    {
        void WriteCss(ICssWriter writer);
    }

    /// <summary>
    /// Compact output, output with spaces, or one declaration a line with indentation.
    /// </summary>
    public enum CssFormatting
    {
        None,
        WhiteSpaced,
        Indented
    }

    /// <summary>
    /// How a selector is joined to the one before it: " ", "&gt;", "+", "~", "/" (nested) or "&amp;" (parent).
    /// </summary>
    public enum ParentSelectorLinkType
    {
        Descendant,
        Child,
        AdjacentSibling,
        Sibling,
        NestedDescendant,
        Parent
    }

    public enum LexerTokenType
    {
        Whitespace,
        Identifier,
        Variable,
        Function,
        String,
        Uri,
        Number,
        Unit,
        Color,
        HtmlColor,
        True,
        False,
        Hash,
        Dot,
        Colon,
        Semicolon,
        Comma,
        Operator,
        Important,
        ParentSelector,
        AtRuleStart,
        RuleStart,
        RuleEnd,
        OpenParenthesis,
        CloseParenthesis,
        AttributeSelectorStart,
        AttributeSelectorEnd,
        Comment,
        SingleLineCommentStart,
        MultiLineCommentStart,
        MultiLineCommentEnd
    }
}

namespace update.Lib.Web.Css
{
    /// <summary>
    /// The colour names of HTML that the CSS lexer reads as colours.
    /// </summary>
    public enum HtmlColors
    {
        Aqua,
        Black,
        Blue,
        Fuchsia,
        Gray,
        Green,
        Lime,
        Maroon,
        Navy,
        Olive,
        Purple,
        Red,
        Silver,
        Teal,
        White,
        Yellow
    }
}
