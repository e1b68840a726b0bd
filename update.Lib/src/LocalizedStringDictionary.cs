/*
 * Keeps translations grouped by string id, with each id holding a LocalizedString that has one
 * translation per LanguageUid. A lookup tries the requested language first and then the
 * DefaultLanguage entry. It returns null when the id is unknown or when both of those translations
 * are missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Lib
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public sealed class LocalizedStringDictionary
    {
        /// <summary>
        /// Translations stored under this Invalid uid act as the fallback for languages that have
        /// no entry of their own.
        /// </summary>
        public static readonly LanguageUid DefaultLanguage = LanguageUid.Invalid;

        private readonly Dictionary<string, LocalizedString> _strings = new Dictionary<string, LocalizedString>();

        public void AddString(string id, LanguageUid language, string translation)
        {
            if (id == null) throw new ArgumentNullException("id");
            if (translation == null) throw new ArgumentNullException("translation");

            // Reusing an existing entry lets calls for different languages accumulate under one id
            // instead of replacing each other.
            var localizedString = GetString(id);
            if (localizedString == null)
            {
                localizedString = new LocalizedString
                                      {
                                          Id = id
                                      };
                AddString(localizedString);
            }

            localizedString.AddString(language, translation);
        }


        public string GetString(string id, LanguageUid language)
        {
            // A null id reaches Dictionary.TryGetValue, which throws ArgumentNullException.
            var localizedString = GetString(id);
            string result = null;
            if (localizedString != null)
            {
                localizedString.Translations.TryGetValue(language, out result);

                if (result == null) localizedString.Translations.TryGetValue(DefaultLanguage, out result);
            }

            return result;
        }

        internal void AddString(LocalizedString localizedString)
        {
            if (localizedString == null) throw new ArgumentNullException("localizedString");

            // The indexer replaces any entry with the same Id, dropping all the translations that
            // entry held.
            _strings[localizedString.Id] = localizedString;
        }

        private LocalizedString GetString(string id)
        {
            LocalizedString result;
            _strings.TryGetValue(id, out result);

            return result;
        }
    }
}
