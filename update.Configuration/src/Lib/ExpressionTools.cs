/*
 * Expands text references embedded in a string into their configured texts through TextTools,
 * leaving other variables in place.
 */
namespace update.Configuration.Lib
{
    using System.Diagnostics.CodeAnalysis;
    using update.Configuration.Contracts;
    using update.Lib.Extensions;

    public static class ExpressionTools
    {
        /// <summary>
        /// Replaces text references in expressions with their texts.
        /// </summary>
        public static string Replace(IConfiguration config, string text, bool keepVariables = false)
        {
            return text.FormatVar(delegate(string key)
                                      {
                                          int textId;
                                          string unitName;

                                          if (!TextTools.TryParseTextId(key, out unitName, out textId))
                                          {
                                              // Keys that are not text references come back bare,
                                              // or passed through ToVariable when keepVariables is
                                              // set, so callers can keep them as variables.
                                              return keepVariables ? key.ToVariable() : key;
                                          }

                                          return TextTools.GetString(config, unitName, textId);
                                      });
        }
    }
}
