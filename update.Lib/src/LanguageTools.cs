/*
 * Maps a language code to a legacy code-page Encoding by number, letting languages that share a
 * page share one return, and falls back to Encoding.Default for any code not listed.
 */
using System.Text;
using update.Lib.Contracts;

namespace update.Lib
{
    public static class LanguageTools
    {
        // If we are talking unicode defining btw. system languages may be pointless.
        [System.Obsolete("This should no longer be required, we are talking unicode!")]
        public static Encoding GetEncoding(LanguageCode code)
        {
            // Encoding.GetEncoding throws when the runtime has no provider for the requested page,
            // so whether a case succeeds depends on the platform.
            switch (code)
            {
                case LanguageCode.Japanese:
                    return Encoding.GetEncoding(932);
                case LanguageCode.SimplifiedChinese:
                    return Encoding.GetEncoding(936);
                case LanguageCode.Korean:
                    return Encoding.GetEncoding(949);

                // Traditional Chinese uses its own Big5 page, not the Central European group.
                case LanguageCode.ChineseTraditional:
                    return Encoding.GetEncoding(950);
                // These seven languages share one page, so their case labels fall through to a
                // single return.
                case LanguageCode.Czech:
                case LanguageCode.Hungarian:
                case LanguageCode.Polish:
                case LanguageCode.CroatianSerbianLatin:
                case LanguageCode.Romanian:
                case LanguageCode.CzechSlovak:
                case LanguageCode.Slovenian:
                    return Encoding.GetEncoding(1250);
                case LanguageCode.Greek:
                    return Encoding.GetEncoding(1253);
                case LanguageCode.Bulgarian:
                case LanguageCode.Russian:
                case LanguageCode.Ukranian:
                    return Encoding.GetEncoding(1251);
                case LanguageCode.Turkish:
                    return Encoding.GetEncoding(1254);
                case LanguageCode.Thai:
                    return Encoding.GetEncoding(874);
                // Every unlisted code gets Encoding.Default, whose code page depends on the
                // runtime and system settings rather than on the language.
                default:
                    return Encoding.Default;
            }
        }
    }
}
