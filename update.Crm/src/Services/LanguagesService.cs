/*
 * Loads the language table once, on first use, and answers lookups between language numbers,
 * language codes, names and catalog languages. Every public member goes through AssertLoaded,
 * which holds a lock while it opens a special-user session, builds the map of all languages by
 * number and then the subset set up for this station, and settles the catalog base language.
 * BuildStationLanguages reads LanguagesByNo, so it must run after _languagesByNo is assigned. The
 * lock is re-entrant, so that nested AssertLoaded call returns at once. Init must be called
 * exactly once before any lookup.
 */
namespace update.Crm.Services {
    #region Imports

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Contracts;
    using Contracts.InfoAreaServices;
    using Contracts.Services;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Lib.Logging;
    using Extensions;
    using Filters;

    #endregion

    [Export(typeof(ILanguagesService), Scope = @"update/Application/CrmBase")]
    internal sealed class LanguagesService : ILanguagesService, IInitAndDisposableService
    {
        /// <summary>
        /// Starts invalid. BuildLanguages sets it from a row flagged as catalog base, and
        /// AssertLoaded otherwise falls back to the application's default language.
        /// </summary>
        private LanguageUid _catalogBaseLanguage = LanguageUid.Invalid;
        private ICrmBaseApplication _application;
        private bool _isDisposed;
        /// <summary>
        /// Null means not loaded yet; AssertLoaded decides whether to load by this field alone.
        /// </summary>
        private IDictionary<int, Language> _languagesByNo;
        private IDictionary<int, Language> _stationLanguagesByNo;

        private IDictionary<int, Language> LanguagesByNo {
            get {
                this.AssertLoaded();
                return this._languagesByNo;
            }
        }

        private IDictionary<int, Language> StationLanguagesByNo {
            get {
                this.AssertLoaded();
                return this._stationLanguagesByNo;
            }
        }

        public void Init(IServiceLocator services) {
            if (services == null) {
                throw new ArgumentNullException("services");
            }
            if (this._application != null) {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            this._application = services.Get<ICrmBaseApplication>();
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public ICollection<Language> Languages {
            get {
                return this.LanguagesByNo.Values;
            }
        }

        public ICollection<Language> StationLanguages {
            get {
                return this.StationLanguagesByNo.Values;
            }
        }

        /// <summary>
        /// Unknown numbers return (LanguageCode)(-1) instead of throwing, so callers must check the
        /// result.
        /// </summary>
        public LanguageCode ToLanguageCode(int languageNo) {
            Language language;
            if (this.LanguagesByNo.TryGetValue(languageNo, out language)) {
                return language.Uid.Code;
            }
            return (LanguageCode)(-1);
        }

        /// <summary>
        /// For an unknown number this gives a uid with code -1 that still carries the given number.
        /// </summary>
        public LanguageUid ToLanguageUid(int languageNo) {
            return new LanguageUid(this.ToLanguageCode(languageNo), languageNo);
        }

        public int ToLanguageNo(LanguageCode languageCode) {
            // Linear scan over all languages. If two share a code, whichever the enumeration meets
            // first is returned, and -1 is returned when none matches.
            var match = this.LanguagesByNo.Values.FirstOrDefault(l => l.Uid.Code == languageCode);
            if (match != null) {
                return match.Uid.No;
            }
            return -1;
        }

        public LanguageUid CatalogBaseLanguage {
            get {
                this.AssertLoaded();
                return this._catalogBaseLanguage;
            }
        }

        public string GetLanguageName(IServiceLocator services, int languageNo) {
            this.AssertLoaded();

            Language language;
            if (!this.LanguagesByNo.TryGetValue(languageNo, out language)) {
                return null;
            }
            // Prefers the catalog text of the language's catalog code and falls back to the row
            // text when that is null or whitespace.
            if (String.IsNullOrWhiteSpace(language.CatalogText)) {
                return language.Text;
            }
            return language.CatalogText;
        }

        public Language GetCatalogLanguage(int languageNo) {
            this.AssertLoaded();
            // A negative parent number ends the walk. A parent cycle among catalog-less languages
            // ends the walk with null once a number repeats.
            var visited = new HashSet<int>();
            // Walks up ParentLanguageNo until it finds a catalog language, and returns null for an
            // unknown number. Example: 5 is not a catalog language and has parent 2, 2 is one, so
            // 2 is returned.
            while ((languageNo >= 0) && visited.Add(languageNo)) {
                Language language;
                if (!this.LanguagesByNo.TryGetValue(languageNo, out language)) {
                    return null;
                }
                if (language.IsCatalogLanguage) {
                    return language;
                }
                languageNo = language.ParentLanguageNo;
            }
            return null;
        }

        /// <summary>
        /// Only the explicit Dispose path clears the language map, and repeated calls do nothing.
        /// </summary>
        private void Dispose(bool isDisposing) {
            if ((this._isDisposed) || (!isDisposing)) {
                return;
            }

            this._application = null;
            if (this._languagesByNo != null) {
                this._languagesByNo.Clear();
                this._languagesByNo = null;
            }
            this._isDisposed = true;
        }

        /// <summary>
        /// The whole check-and-load runs under the lock, so a concurrent caller waits for the first
        /// load instead of building the tables a second time.
        /// </summary>
        private void AssertLoaded() {
            lock (this) {
                if (this._languagesByNo != null) {
                    return;
                }

                using (var crmSession = this._application.CreateSpecialUserSession("Special")) {
                    this._languagesByNo = this.BuildLanguages(crmSession);
                    this._stationLanguagesByNo = this.BuildStationLanguages(crmSession)
                            .ToDictionaryLastKeyWins(l => l.Uid.No);
                }

                // BuildLanguages may already have set this from a flagged row; the default
                // language is used only when it did not.
                if (!this._catalogBaseLanguage.IsValid) {
                    this._catalogBaseLanguage = this._application.DefaultLanguage;
                }

                // Both tables are reset to null so the next call retries the full load rather than
                // seeing half-set state, and the exception reaches the caller.
                if (!this._catalogBaseLanguage.IsValid) {
                    this._languagesByNo = null;
                    this._stationLanguagesByNo = null;
                    throw new InvalidOperationException("Neither a catalog base language nor a default language was defined.");
                }
            }
        }

        private IDictionary<int, Language> BuildLanguages(ICrmBaseSession session) {
            var services = session.Services;
            var languagesByNo = new Dictionary<int, Language>();

            var catalogs = services.Get<ICatalogsService>();
            // Reads the language rows of info area "00" and asks for catalog fields to be returned
            // by name.
            var languageInfoArea = services.GetInfoAreaService("00")
                    .Find()
                    .Select(new[] { 0, 3, 5, 1, 2, 13, 4 })
                    .LimitTo(-1)
                    .ReturnCatalogsAs(CatalogValueEncoding.Name)
                    .Execute();
            // A null result gives an empty map, and AssertLoaded then relies on the default
            // language.
            if (languageInfoArea == null) {
                return languagesByNo;
            }

            var catalogLanguagesUid = FieldUid.From("00", 2);

            foreach (var languageValue in languageInfoArea) {
                var languageCode = languageValue.GetInt32(3, -1);

                // The stored code is one higher than the LanguageCode value: a stored 3 becomes 2,
                // while a stored 0 or a missing field (default -1) becomes negative and the row is
                // skipped below.
                --languageCode;

                var languageNo = languageValue.GetInt32(0, -1);
                var text = languageValue.Get(1);
                if ((languageCode < 0) || (languageNo < 0)) {
                    // Rows with an invalid code or number are skipped, and a warning is logged
                    // unless the row text equals TE_Docu, ignoring case.
                    if (!String.Equals(text, @"TE_Docu", StringComparison.OrdinalIgnoreCase)) {
                        Log.Current.Warning(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, @"Invalid or empty crm-language id called '{2}' found in info area '{0}' for user '{1}'. Empty language table ? Insufficient rights ?", "00", session.User.LoginName, text));
                    }
                    continue;
                }

                var catalogCode = languageValue.GetInt32(2, 0);

                var language = new Language {
                    Uid = new LanguageUid((LanguageCode)languageCode, languageNo), 
                    IsCatalogBaseLanguage = languageValue.GetBoolean(5), 
                    IsCatalogLanguage = languageValue.GetBoolean(4), 
                    CatalogCode = catalogCode, 
                    CatalogText = catalogs.CodeToText(catalogLanguagesUid, catalogCode),
                    ParentLanguageNo = languageValue.GetInt32(13, 0), 
                    Text = text
                };
                // Indexer assignment: a later row with the same number replaces the earlier one.
                languagesByNo[languageNo] = language;

                // If several rows are flagged, the last one processed sets the base language.
                if (language.IsCatalogBaseLanguage) {
                    this._catalogBaseLanguage = new LanguageUid((LanguageCode)languageCode, languageNo);
                }
            }

            return languagesByNo;
        }

        private IEnumerable<Language> BuildStationLanguages(ICrmBaseSession session) {
            var crmServices = session.Services;
            var stationNumber = session.Application.StationNumber;

            // Finds the rows of info area "01" whose field 0 equals this station's number. Each
            // row's field 1 is looked up in the already loaded languages, and numbers that are not
            // there are dropped. The iterator is lazy and runs while ToDictionaryLastKeyWins
            // enumerates it inside the session's using block.
            var languages = crmServices.GetInfoAreaService("01").CreateCommand<IFindCommand>().Where(Filter.Equals(0, stationNumber)).SelectAll().LimitTo(Int32.MaxValue).Execute();
            foreach (var language in languages) {
                var languageNo = language.GetInt32(1, 0);
                Language lang;
                if (this.LanguagesByNo.TryGetValue(languageNo, out lang)) {
                    yield return lang;
                }
            }
        }
    }
}
