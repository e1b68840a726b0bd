/*
 * Translates text ids into text for the current language from two sources. Ids starting with
 * "TXT_" are tried against a Texts object first. Any other id, or a TXT_ id that misses, is looked
 * up in a lazily built dictionary of entry aliases gathered from text groups named in two
 * configuration keys. With a session id the texts come from the configuration session; without one
 * they come from the default user's application configuration. A language change clears the
 * dictionary and, when there is no session, rebuilds Texts.
 */
using System;
using System.Collections.Generic;

using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;

namespace update.Configuration.Services
{
    [Export(Name = "Translator/TextGroup", Scope = "$local")]
    public class TextGroupTranslator : ITranslator, IDisposable
    {
        private readonly IServiceLocator _services;
        private readonly IConfigurationSession _configSession;
        /// <summary>
        /// With a session this is built once from the session; without one it is replaced on every
        /// language change.
        /// </summary>
        private Texts _texts;

        /// <summary>
        /// Alias-to-text cache filled by LoadTexts; null means it is not built yet or was cleared
        /// by a language change or Dispose.
        /// </summary>
        private IDictionary<string, string> _textsById;
        private LanguageUid _language;

        public TextGroupTranslator(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services; 

            // Without a language provider the translator stays on English, because nothing raises
            // LanguageChanged for it.
            var langProvider = services.TryGet<ILanguageUidProvider>();
            if (langProvider != null)
            {
                this.Language = langProvider.Language;
                langProvider.LanguageChanged += this.OnLanguageChanged;
            }
            else
            {
                this.Language = LanguageUids.Eng;
            }

            // Whether a session id is present decides where texts are read from, both here and in
            // LoadTexts.
            if (services.TryGet<ISessionId>() != null)
            {
                _configSession = services.Get<IConfigurationSession>();
                _texts = new Texts(_configSession);
            }
            else
            {
                _texts = new Texts(ApplicationConfiguration, Language);
            }
        }

        public LanguageUid Language
        {
            get
            {
                return _language;
            }
            private set
            {
                // Setting the same language again keeps the existing cache.
                if (_language == value)
                {
                    return;
                }

                _language = value;
                // Clears the cache under the same lock Translate uses to build it, so the next
                // Translate call loads texts for the new language.
                lock (this)
                {
                    _textsById = null;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region ITranslator Members

        public string Translate(string textId)
        {
            Requires.NotNull(textId, "textId");

            string text;
            // A TXT_ id that Texts cannot resolve falls through to the alias dictionary.
            if (textId.StartsWith("TXT_", StringComparison.CurrentCulture) && _texts.TryGet(textId, out text))
            {
                return text;
            }

            // Double-checked locking: the field is read once, and only when it is null is the lock
            // taken and the field checked again, so a single thread builds the dictionary.
            IDictionary<string, string> cache = _textsById;
            if (cache == null)
            {
                lock (this)
                {
                    cache = _textsById;
                    if (cache == null)
                    {
                        _textsById = cache = LoadTexts();
                    }
                }
            }
            // An unknown id returns null, because TryGetValue sets text to null on a miss.
            cache.TryGetValue(textId, out text);
            return text;
        }

        #endregion

        protected virtual void Dispose(bool isDisposing)
        {
            _textsById = null;
        }

        /// <summary>
        /// Builds an ordinal, case-sensitive map from alias to text. An alias that occurs in a
        /// later group overwrites the earlier one. Entries without text or alias are skipped. If no
        /// group names are configured, an empty map is returned and cached, so it is not reloaded
        /// until the language changes.
        /// </summary>
        private IDictionary<string, string> LoadTexts()
        {
            // The language is read once so that every group loads in the same language.
            LanguageUid language = this.Language;
            IConfiguration configuration = _configSession != null ? _configSession.Configuration : this.ApplicationConfiguration;

            var dictionary = new Dictionary<string, string>(StringComparer.Ordinal);
            ICollection<string> textgroupNames = GetTextGroupNames(configuration);
            if (textgroupNames == null || textgroupNames.Count <= 0)
            {
                return dictionary;
            }

            foreach (string textgroupName in textgroupNames)
            {
                TextGroup textgroup = TextTools.GetTextGroup(configuration, textgroupName, language);
                if (textgroup == null || textgroup.Texts == null)
                {
                    continue;
                }
                foreach (TextEntry entry in textgroup.Texts)
                {
                    if (entry == null || entry.Text == null)
                    {
                        continue;
                    }
                    string alias = entry.GetTextAliasFromMeaning();
                    if (alias == null)
                    {
                        continue;
                    }

                    dictionary[alias] = entry.Text;
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Reads both keys and splits each value on commas and semicolons; for example, "A,B;C"
        /// gives A, B and C. The HashSet merges names repeated across keys, and parts are used
        /// exactly as split.
        /// </summary>
        private static ICollection<string> GetTextGroupNames(IWebConfigurationValueService config)
        {
            string[] keyNames = { "ErrorHandling.Textgroups", "CrmTextgroups" };

            var textgroupNames = new HashSet<string>();

            foreach (var keyName in keyNames)
            {
                string value = config[keyName];
                if (!string.IsNullOrEmpty(value))
                {
                    textgroupNames.AddRange(value.Split(',', ';'));
                }
            }

            return textgroupNames;
        }

        /// <summary>
        /// Looks up the DefaultUser for the current application type and loads that user's
        /// configuration in the current language, again on every access.
        /// </summary>
        private IConfiguration ApplicationConfiguration
        {
            get
            {
                User defaultUser = UserTools.GetUser("DefaultUser", 0, Settings.Current.ApplicationType);
                return _services.Get<IConfigurationApplication>().GetConfiguration(defaultUser.ConfigurationId, this.Language);
            }
        }

        /// <summary>
        /// The sender must be an ILanguageUidProvider, because it is cast to read the new language.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            this.Language = ((ILanguageUidProvider)sender).Language;
            if (_configSession == null)
            {
                _texts = new Texts(ApplicationConfiguration, Language);
            }
        }
    }
}
