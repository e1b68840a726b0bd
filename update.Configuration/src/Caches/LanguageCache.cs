using System.Collections.Generic;
using System.Linq;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Caches
{
    /// <summary>
    /// Indexes languages by configuration id, CRM language id and CRM language number, and records
    /// each language's parent for fallback.
    /// </summary>
    internal class LanguageCache : EntityCache<Language>
    {
        private IDictionary<int, Language> _languagesByCrmLanguageId;
        private IDictionary<int, Language> _languagesByCrmLanguageNo;
        private IDictionary<int, Language> _languagesById;
        private IDictionary<int, int?> _languageParents;

        public static LanguageCache Current
        {
            get { return ConfigurationApplication.Current.GetEntityCache<Language, LanguageCache>(); }
        }

        public override void Init(Configuration config)
        {
            base.Init(config);
            BuildLanguages();
        }

        // Sets up the dictionaries
        private void BuildLanguages()
        {
            _languagesByCrmLanguageId = new Dictionary<int, Language>();
            _languagesByCrmLanguageNo = new Dictionary<int, Language>();
            _languagesById = new Dictionary<int, Language>();
            _languageParents = new Dictionary<int, int?>();

            if (Entities.Count > 0)
            {
                foreach (var language in Entities)
                {
                    // Rebuilds the CRM language identity from the stored id and number on every
                    // Init.
                    language.CrmLanguage = new LanguageUid((LanguageCode) language.CrmLanguageId, language.CrmLanguageNo);
                    _languagesById.Add(language.Id, language);

                    Language dublicate;
                    _languagesByCrmLanguageId.TryGetValue(language.CrmLanguageId, out dublicate);
                    // When several languages share a CRM language id, the lookup keeps the one
                    // with the lowest language number, whatever order they are loaded in.
                    if (dublicate != null)
                    {
                        // If language id exists more than once takes the one with the lowest language no.
                        if (language.CrmLanguageNo < dublicate.CrmLanguageNo)
                            _languagesByCrmLanguageId[language.CrmLanguageId] = language;
                    }
                    else
                    {
                        _languagesByCrmLanguageId[language.CrmLanguageId] = language;
                    }

                    // Negative language numbers are left out of the number lookup; for a
                    // duplicated number the last language loaded wins.
                    if (language.CrmLanguageNo >= 0)
                        _languagesByCrmLanguageNo[language.CrmLanguageNo] = language;
                }
                foreach (var language in Entities)
                {                    
                    // SingleOrDefault throws if two languages share the parent's name. A missing
                    // or unmatched parent name gives a null parent.
                    var parentLanguage = _languagesById.Values.SingleOrDefault(l => l.Name == language.ParentName);                    
                    _languageParents.Add(language.Id, parentLanguage == null ? (int?) null : parentLanguage.Id);                 
                }
            }

        }

        /// <summary>
        /// Tries to lookup a language.
        /// </summary>
        /// <param name="languageId">The language id.</param>
        /// <returns>The language or <c>null</c> if unknown</returns>
        public Language TryGetLanguage(int languageId)
        {
            Language lang;
            _languagesById.TryGetValue(languageId, out lang);

            return lang;
        }

        /// <summary>
        /// Tries to lookup a language.
        /// </summary>
        /// <param name="crmLanguageId">The CRM language id.</param>
        /// <returns>The language or <c>null</c> if unknown</returns>
        public Language TryGetLanguage(LanguageCode crmLanguageId)
        {
            Language lang;
            _languagesByCrmLanguageId.TryGetValue((int) crmLanguageId, out lang);
            return lang;
        }

        /// <summary>
        /// Tries to lookup a language.
        /// </summary>
        /// <param name="crmLanguage">The CRM language id (can also be a normalized CRM language id, i.e. XX-YYYY).</param>
        /// <returns>The language or <c>null</c> if unknown</returns>
        /// <remarks>
        /// If <paramref name="crmLanguage"/> is a normalized id, a language which exactly
        /// matches the id is looked up. We will not try to fall back to the base language.
        /// </remarks>
        public Language TryGetLanguage(LanguageUid crmLanguage)
        {
            Language lang = null;

            // A number of zero or less skips the number lookup, and a number that is not found
            // falls back to the code.
            if (crmLanguage.No > 0 && _languagesByCrmLanguageNo.TryGetValue(crmLanguage.No, out lang))
                return lang;

            // A code of -1 means no usable code, so no lookup is tried.
            if ((int) crmLanguage.Code == -1)
                return null;

            return TryGetLanguage(crmLanguage.Code);
        }

        /// <summary>
        /// Converts a language UID into a configuration language id.
        /// </summary>
        /// <param name="crmLanguage"></param>
        /// <returns>Language id or -1 if no matching configuration language</returns>
        public int ToLanguageId(LanguageUid crmLanguage)
        {
            var lang = TryGetLanguage(crmLanguage);
            if (lang == null)
                return -1;

            return lang.Id;
        }

        /// <summary>
        /// Yields the ancestor ids from the parent upward, not the starting id itself. For example,
        /// if 3 has parent 2 and 2 has parent 1, asking for 3 yields 2, then 1. An unknown id
        /// yields nothing, and a cycle of parents never ends.
        /// </summary>
        public IEnumerable<int> FindLanguageFallbackIds(int languageId)
        {
            int? currentId = languageId;

            while (currentId != null)
            {
                // The out parameter overwrites currentId with the parent id, or null when there is
                // no parent.
                if (!_languageParents.TryGetValue((int)currentId, out currentId))
                    break;

                if (currentId != null)
                    yield return (int) currentId;
            }
        }
    }
}
