using System.Collections.Generic;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// 表示本类库内，使用的文法类。
    /// </summary>
    internal class JsonGrammar : List<JsonGrammarToken>
    {
        /// <summary>
        /// Adds a new token to the grammar.
        /// </summary>
        /// <param name="symbol">The new token to add to the grammar.</param>
        /// <returns>A <see cref="JsonGrammarToken"/> instance which can be used to configure the rules for the token.</returns>
        public JsonGrammarToken AddToken(LexerToken symbol)
        {
            // The list is indexed by the token's enum value. Gaps are filled with null, so lookups
            // for unregistered tokens return null.
            int n = (int)symbol;
            while (n >= this.Count)
                this.Add(null);

            var v = new JsonGrammarToken();
            // Adding the same token twice replaces its earlier rule set.
            this[n] = v;
            return v;
        }
    }
}
