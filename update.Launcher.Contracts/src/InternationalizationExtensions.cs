/*
 * Shortcuts for IInternationalization.GetTranslation that pass null as the first argument; the
 * one-argument form also passes null as the default text.
 */
using update.Lib.Contracts.Annotations;

namespace update.Launcher.Contracts
{
    public static class InternationalizationExtensions
    {
        public static string GetTranslation(this IInternationalization internationalization, [NotNull] string alias, string @default)
        {
            return internationalization.GetTranslation(null, alias, @default);
        }

        public static string GetTranslation(this IInternationalization internationalization, [NotNull] string alias)
        {
            return internationalization.GetTranslation(null, alias, null);
        }
    }
}
