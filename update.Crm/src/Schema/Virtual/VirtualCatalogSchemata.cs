/*
 * Caches fixed-catalog values in memory so that virtual info area ident fields can be resolved.
 * CatalogValue keeps code, base-language text, external key and tenant, plus per-language texts
 * filled in lazily. CatalogCache indexes values by code and can find one by code, by base text
 * with tenant, or by external key. Localized text is fetched from the catalogs service on first
 * demand and then stored for that language on every cached value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crm.Schema.Virtual
{
    internal sealed class CatalogValue
    {
        /// <summary>
        /// Stays null until the first SetText. GetText returns null both in that case and when the
        /// language was never set.
        /// </summary>
        private IDictionary<LanguageUid, string> _texts;

        public CatalogValue(ICatalogValue catalogValue)
        {
            Code = catalogValue.Code;
            // The given value's Text is stored as the base-language text.
            TextInBaseLanguage = catalogValue.Text;
            ExternalKey = catalogValue.ExternalKey;
            TenantNo = catalogValue.TenantNo;
        }

        public int Code { get; private set; }

        public string TextInBaseLanguage { get; private set; }

        public int TenantNo { get; private set; }

        public string ExternalKey { get; private set; }

        public string GetText(LanguageUid language)
        {
            if (_texts == null)
            {
                return null;
            }

            string text;
            if (!_texts.TryGetValue(language, out text))
            {
                return null;
            }

            return text;
        }

        public void SetText(LanguageUid language, string value)
        {
            if (_texts == null)
            {
                _texts = new Dictionary<LanguageUid, string>();
            }

            _texts[language] = value;
        }
    }

    internal sealed class CatalogCache
    {
        /// <summary>
        /// Because Add goes through the IDictionary interface of a ConcurrentDictionary, a
        /// duplicate code throws ArgumentException, including in the constructor.
        /// </summary>
        private readonly IDictionary<int, CatalogValue> _itemsByCode = new ConcurrentDictionary<int, CatalogValue>();
        /// <summary>
        /// Serializes the refills in GetText so concurrent callers do not race between ContainsKey
        /// and Add.
        /// </summary>
        private readonly object _lockObject = new object();

        public CatalogCache(CatalogUid uid, IEnumerable<ICatalogValue> values)
        {
            Uid = uid;
            foreach (var catalogValue in values)
            {
                _itemsByCode.Add(catalogValue.Code, new CatalogValue(catalogValue));
            }
        }

        public CatalogUid Uid { get; private set; }

        [NotNull]
        public CatalogValue GetValue(int code)
        {
            CatalogValue value;
            // An unknown code throws ArgumentException instead of returning null.
            if (!_itemsByCode.TryGetValue(code, out value))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                          "Invalid catalog code #{0} for catalog {1}.",
                                                          code, Uid), "code");
            }

            return value;
        }

        [NotNull]
        public CatalogValue GetValueByBaseLangText(string baseLangText, int tenantNo)
        {
            // Linear scan using exact, case-sensitive text comparison; the first match in
            // enumeration order is returned.
            var value = _itemsByCode.Values.FirstOrDefault(v => v.TextInBaseLanguage == baseLangText && v.TenantNo == tenantNo);
            if (value == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                                                                  "Failed to get catalog value by base language text! Invalid catalog base lang text '{0}' (tenant {1}) for {2}.",
                                                                  baseLangText, tenantNo, Uid));
            }

            return value;
        }

        [NotNull]
        public CatalogValue GetValueByExternalKey(string externalKey)
        {
            // Linear scan; the first value with an equal external key is returned.
            var value = _itemsByCode.Values.FirstOrDefault(v => v.ExternalKey == externalKey);
            if (value == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                                                                  "Failed to get catalog value by external key! Invalid catalog external key '{0}' for catalog {1}.",
                                                                  externalKey, Uid));
            }

            return value;
        }

        /// <summary>
        /// Returns cached text for the session language if present. Otherwise it loads all values
        /// of this catalog, remembers the text whose code matches, adds codes not yet cached and
        /// records each text under that language. Later calls for the same language are then served
        /// from the cache. The result is null if the code is not among the loaded values.
        /// </summary>
        public string GetText(CatalogValue catalogValue, IServiceLocator services)
        {
            var language = services.Get<ICrmBaseSession>().Language;
            var text = catalogValue.GetText(language);
            if (text != null)
            {
                return text;
            }

            var catalogValues = services.Get<ICatalogsService>().GetValues(Uid);
            lock (_lockObject)
            {
                foreach (ICatalogValue item in catalogValues)
                {
                    if (item.Code == catalogValue.Code)
                    {
                        text = item.Text;
                    }

                    if (!_itemsByCode.ContainsKey(item.Code))
                    {
                        _itemsByCode.Add(item.Code, new CatalogValue(item));
                    }

                    // Text is stored for every loaded value, not only the requested one, so one
                    // service call fills the whole language.
                    _itemsByCode[item.Code].SetText(language, item.Text);
                }
            }

            return text;
        }
    }
}
