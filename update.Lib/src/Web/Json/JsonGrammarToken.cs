using System.Collections.Generic;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Defines a token in the grammar.
    /// </summary>
    internal class JsonGrammarToken : Dictionary<LexerToken, LexerToken[]>
    {
        /// <summary>
        /// Adds a new rule to the token.
        /// </summary>
        /// <param name="token">The new rule.</param>
        /// <param name="symbols">Enumerable collection of parse symbols used in the input in this specific order.</param>
        /// <returns>A <see cref="JsonGrammarToken"/> instance which can be used to continue to configure the rules for the token.</returns>
        public JsonGrammarToken AddRule(LexerToken token, params LexerToken[] symbols)
        {
            // A repeated token overwrites its earlier symbol sequence. The method returns this so
            // that calls can be chained.
            this[token] = symbols;
            return this;
        }
    }
}
