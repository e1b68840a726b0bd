using System;

namespace update.Lib.Contracts.Parse {
    /// <summary>
    /// Reads the tokens of a text.
    /// </summary>
    public interface ITokenReader : IParsePosition, IDisposable {
        /// <summary>Reads the next token; null at the end.</summary>
        Token Read();
        /// <summary>Reads the next token and throws a <see cref="Exceptions.ParseException"/> unless it has one of the types.</summary>
        Token Read(params TokenType[] expectedTokenTypes);
        /// <summary>Reads the next token and throws unless it has the type and its value matches.</summary>
        Token Read(TokenType expectedTokenType, Predicate<string> match);
        /// <summary>Returns the next token without reading it.</summary>
        Token Peek();
        bool Is(params TokenType[] expectedTokenTypes);
        bool Is(TokenType expectedTokenType, Predicate<string> match);
        /// <summary>Reads a group (with nested groups) and returns its raw text.</summary>
        string ReadGroup(bool excludeStartAndEnd);
    }

    /// <summary>
    /// A token read by an <see cref="ITokenReader"/>.
    /// </summary>
    public class Token : IParsePosition {
        public TokenType TokenType { get; set; }
        /// <summary>Gets or sets the value (a literal without its quotes and escapes).</summary>
        public string Value { get; set; }
        /// <summary>Gets or sets the text as read.</summary>
        public string RawValue { get; set; }
        public int LinePos { get; set; }
        public int CharPos { get; set; }
        public int StartPos { get; set; }
        public int Length { get; set; }
    }

    /// <summary>
    /// The token types; names that mean one type share its value.
    /// </summary>
    public enum TokenType {
        None = 0,
        Unknown,
        WhiteSpace,
        Comment,
        /// <summary>A literal.</summary>
        Text,
        String = Text,
        Identifier,
        Number,
        NumberDecimal = Number,
        Operator,
        Function,
        /// <summary>The delimiter character (e.g. a comma).</summary>
        Delimiter,
        Separator = Delimiter,
        /// <summary>A group start character (e.g. an opening parenthesis).</summary>
        GroupStart,
        GroupBegin = GroupStart,
        Group = GroupStart,
        ParenthesisLeft = GroupStart,
        /// <summary>A group end character.</summary>
        GroupEnd,
        ParenthesisRight = GroupEnd,
        EndOfStatement
    }

    /// <summary>
    /// Parses a setting value.
    /// </summary>
    public interface IParser {
        object Parse(string value);
    }
}
