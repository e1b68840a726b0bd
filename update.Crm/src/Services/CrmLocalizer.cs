/*
 * CrmLocalizer reads and writes multi-language texts held as rows of the global texts info area
 * "04", one row per language number under a shared stat/seq key. Texts are read in three ways:
 * through a record's link field to "04", by key directly, or by a field uid. Every read goes
 * through the filter-based FindGlobalTexts, which returns null rather than an empty list, and each
 * row is mapped by ToLanguageAndText. SaveTexts compares the incoming texts language by language
 * with the stored rows, then inserts, updates or deletes rows. BestLanguage is always computed
 * from the session for the resulting key.
 */
namespace update.Crm.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using update.Crm.BusinessObjects;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.Services;
    using update.Crm.Core.Contracts;
    using update.Crm.Extensions;
    using update.Crm.Filters;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using LocalizedTexts = update.Crm.Contracts.Services.LocalizedTexts;
    using LocalizedText = update.Crm.Contracts.Services.LocalizedText;
    using Language = update.Crm.Contracts.Services.Language;
    using ISession = update.Crm.Core.Contracts.ISession;

    /// <summary>
    /// A language resource service that returns multi-language texts stored in the CRM global texts information area.
    /// </summary>
    [Export(typeof(ICrmLocalizer), Scope = "update/Session/CrmBase")]
    internal class CrmLocalizer : ICrmLocalizer
    {
        #region Fields

        private readonly IServiceLocator _services;

        #endregion



        #region Constructors

        public CrmLocalizer(IServiceLocator services)
        {
            _services = services;
        }

        #endregion



        public LocalizedTexts ReadTexts(RecordUid uid, string textFieldIdOrName)
        {
            // The argument may be a field id or a field name; it is resolved to the id first and
            // then used to look up that field's link schema.
            var textLinkFieldId = _services.GetInfoAreaService(uid.InfoAreaId).Schema.ToFieldId(textFieldIdOrName);
            var textLinkSchema = _services.GetInfoAreaService(uid.InfoAreaId).Schema[textLinkFieldId].Link;

            // Only a link into info area "04" carries a global texts key, so any other field is
            // rejected.
            if (textLinkSchema == null || (textLinkSchema.DestinationInfoAreaId) != "04")
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Failed to get texts for field #{0} in {1}! The field is not a link field to info area '{2}'.", textFieldIdOrName, uid, "04"), "textFieldIdOrName");
            }

            // The link's source fields are the fields on this record that hold the key. Only the
            // first two are used below, as stat number and sequence number.
            var keyFields = textLinkSchema.Fields.Select(l => l.SourceFieldId).ToList();
            // Only the key fields are read. A missing record yields null, which the caller
            // receives instead of empty texts.
            var bo = _services.From(uid).Select(keyFields).Execute();
            if (bo == null)
            {
                return null;
            }

            var key = new StatSeqNo(bo.GetInt32(keyFields[0]), bo.GetUInt32(keyFields[1]));
            var result = ReadTexts(key);
            // The key-based overload never sets Field, so it is filled in here to record where the
            // texts came from.
            result.Field = FieldUid.From(uid.InfoAreaId, textLinkFieldId);
            return result;
        }

        public LocalizedTexts ReadTexts(StatSeqNo key)
        {
            // This is null for an invalid (new) key or when no rows exist, so Texts can be null
            // while BestLanguage is still looked up.
            var globalTexts = FindGlobalTexts(key);

            var result = new LocalizedTexts
            {
                Key = key,
                BestLanguage = GetBestLanguage(key),
                Texts = globalTexts == null ? null : globalTexts.Select(ToLanguageAndText).ToArray()
            };
            return result;
        }

        public LocalizedTexts ReadTexts(FieldUid field)
        {
            // Matches rows whose fields 20 and 21 equal the field's info area and field id,
            // limited to rows where field 16 is true.
            var globalTexts = FindGlobalTexts(Filter.And(Filter.Equals(16, true), Filter.Equals(20, field.InfoAreaId), Filter.Equals(21, field.FieldId)));

            // When nothing matches, only Field is set; Key keeps its default and BestLanguage
            // stays unset.
            if (globalTexts == null || globalTexts.Count <= 0)
            {
                return new LocalizedTexts
                {
                    Field = field
                };
            }

            // The key is taken from the first matched row, while Texts includes every matched row.
            var key = new StatSeqNo(globalTexts[0].GetInt32(2), globalTexts[0].GetInt32(3));
            return new LocalizedTexts
            {
                Key = key,
                BestLanguage = GetBestLanguage(key),
                Texts = globalTexts.Select(ToLanguageAndText).ToArray()
            };
        }

        public void SaveTexts(LocalizedTexts localizedTexts)
        {
            if (localizedTexts == null)
            {
                throw new ArgumentNullException("localizedTexts");
            }

            // This is null for a new key, so every non-blank text then goes to the insert branch.
            var existingGlobalTexts = FindGlobalTexts(localizedTexts.Key);

            foreach (var text in localizedTexts.Texts)
            {
                // An existing row is matched to the text by its language number in field 4.
                var boToSave = existingGlobalTexts != null ? existingGlobalTexts.FirstOrDefault(gt => gt.GetInt32(4) == text.LanguageNo) : null;
                if (boToSave != null)
                {
                    // A blank or whitespace text removes that language's stored row.
                    if (string.IsNullOrWhiteSpace(text.Text))
                    {
                        boToSave.Delete();
                    }
                    else if (string.Compare(boToSave.Get(8), text.Text, StringComparison.Ordinal) != 0)
                    {
                        // The row is written only when the text differs ordinally, so unchanged
                        // languages cause no update.
                        boToSave.Set(8, text.Text);
                        boToSave.Update();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(text.Text))
                {
                    // A language with no stored row gets a new row only when its text is
                    // non-blank.
                    var bo = new GlobalTexts(_services)
                    {
                        GlobalTextsStatNo = (short)localizedTexts.Key.StatNo,
                        GlobalTextsSeqNo = localizedTexts.Key.SeqNo,
                        LanguageId = (short)text.LanguageNo,
                        Text = text.Text
                    };
                    bo.New();

                    // With a new key, the key generated for the first inserted row is read back
                    // from fields 2 and 3. Later languages in the loop then reuse that key.
                    if (!localizedTexts.Key.IsValid)
                    {
                        bo.Read(2, 3);
                        localizedTexts.Key = new StatSeqNo((int)bo.GlobalTextsStatNo, bo.GlobalTextsSeqNo);
                    }
                }
            }

            // This is recomputed because inserts and deletes may change which language the session
            // prefers.
            localizedTexts.BestLanguage = GetBestLanguage(localizedTexts.Key);
        }

        public ICollection<Language> GetLanguages()
        {
            var languagesService = _services.Get<ILanguagesService>();
            var user = _services.Get<ICrmBaseSession>().User;
            var result = new List<Language>
            {
                BuildNeutralLanguage()
            };
            // The neutral entry always comes first. Super users see every language; other users
            // see only the station languages.
            result.AddRange(user.IsSuperUser ? languagesService.Languages : languagesService.StationLanguages);
            return result;
        }

        #region Private Methods

        /// <summary>
        /// Finds the best language of the texts with the given <paramref name="key"/> for the current session.
        /// Returns <c>null</c> if no such language is found.
        /// </summary>
        private Language GetBestLanguage(StatSeqNo key)
        {
            var session = _services.Get<ISession>();

            // A negative number means the session found no text language for this key.
            var languageNo = session.GetBestTextLanguage(key);
            if (languageNo < 0)
                return null;

            var result = _services.Get<ILanguagesService>().Languages
                .FirstOrDefault(l => l.Uid.No == languageNo);
            // Language number 0 has no entry in Languages, so it maps to the synthetic neutral
            // language. For example, 0 gives Neutral, while an unknown 5 gives null.
            if (result == null && languageNo == 0)
                result = BuildNeutralLanguage();
            return result;
        }

        private Language BuildNeutralLanguage()
        {
            // The neutral language uses the neutral code with number 0, and its display text is
            // translated with "Neutral" as the fallback.
            var localizer = _services.Get<ILocalizer>();
            return new Language
            {
                Uid = new LanguageUid(LanguageCode.NeutralLanguageCode, 0),
                Text = localizer.Translate("TXT_MultiLanguage_0", "Neutral")
            };
        }

        /// <summary>
        /// Finds the global texts with the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The found global texts (if any texts exist for the key).</returns>
        private IList<IBusinessObject> FindGlobalTexts(StatSeqNo key)
        {
            if (!key.IsValid)
            {
                // This is a new key...
                return null;
            }

            return FindGlobalTexts(Filter.And(Filter.Equals(2, key.StatNo), Filter.Equals(3, key.SeqNo)));
        }

        /// <summary>
        /// Finds the global texts matching the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>The found global texts (if any) or <c>null</c> if nothing was found.</returns>
        private IList<IBusinessObject> FindGlobalTexts(IFilterNode filter)
        {
            // Fields 8, 4, 2 and 3 feed the mapping and key reads elsewhere in this class. The
            // limit of int.MaxValue lets the query return every matching row.
            var result = _services.FromInfoArea("04").Where(filter).Select(8, 4, 9, 2, 3)
                .LimitTo(int.MaxValue).Execute();
            // Callers test for null, not for an empty list.
            return result.IsEmpty() ? null : result;
        }

        private static LocalizedText ToLanguageAndText(IBusinessObject bo)
        {
            // Text and DisplayText both start as the stored text, and RecordId ties the entry back
            // to its row.
            return new LocalizedText
            {
                LanguageNo = bo.GetInt32(4),
                Text = bo.Get(8),
                DisplayText = bo.Get(8),
                RecordId = bo.RecordId
            };
        }

        #endregion
    }
}
