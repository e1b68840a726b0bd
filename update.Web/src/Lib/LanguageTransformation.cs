/*
 * Translates catalog field values in query result rows from the session's catalog language into a
 * target language, which is either one fixed language from the options or one read per row from a
 * language field of a given info area. Execute checks the options, finds that language field when
 * it is needed, then for each row collects the set catalog values per business object and resolves
 * the row's target language. Each value is matched by its text to a code in the session language,
 * and the text with the same code in the target language is recorded. Results collect in a nested
 * dictionary keyed by row, info area, record and field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using static update.Web.Channels.QueryChannel.ExecuteOptions;
using Language = update.Crm.Contracts.Services.Language;
using FieldAndValue = update.Crm.Contracts.FieldAndValue;

namespace update.Web.Lib
{
    /// <summary>
    /// Holds only the service locator and the session catalog language, so separate Execute calls
    /// share no state.
    /// </summary>
    public class LanguageTransformation
    {
        readonly IServiceLocator _services;
        /// <summary>
        /// Both the source language for matching value texts and the language that a specific
        /// target must differ from.
        /// </summary>
        readonly LanguageUid _crmSessionCatalogLanguage;

        /// <summary>
        /// Only the services are checked for null; the catalog language is stored as given.
        /// </summary>
        public LanguageTransformation(IServiceLocator services, LanguageUid crmSessionCatalogLanguage)
        {
            if (null == services) throw new ArgumentNullException("services");
            _services = services;
            _crmSessionCatalogLanguage = crmSessionCatalogLanguage;
        }

        /// <summary>
        /// Returns null when the options are rejected, when no row holds the info area, or when
        /// that info area has no qualifying language field. Otherwise it returns a result that can
        /// be empty.
        /// </summary>
        internal LanguageTransformationResult Execute(IResultSet queryResultSet, LanguageTransformationOptions options)
        {
            if (!OptionsValidForExecution(options)) { return null; }

            IFieldSchema languageSourceField = null;
            if (options.UseLanguageFromInfoArea)
            {
                // check to see if the info-area is in the results
                bool infoAreaInResults = queryResultSet.Rows.Any(row =>
                    row.Any(bo => null != bo && bo.InfoArea.InfoAreaId == options.InfoAreaId));

                // Without any record of the info area there is nowhere to read a language from, so
                // the rows are not scanned at all.
                if (!infoAreaInResults) { return null; }

                // get the field on this info-area that holds the language
                languageSourceField =
                    _services.GetInfoAreaService(options.InfoAreaId).Schema.Fields.FirstOrDefault(
                        f => f.IsCatalog() && f.DataType == FieldDataType.Char && 8 == f.CatalogNo);
                if (null == languageSourceField) { return null; }
            }

            LanguageTransformationResult languageTransformationData = new LanguageTransformationResult();
            foreach (var row in queryResultSet.Rows)
            {
                // Rows with nothing to translate are skipped before their language is resolved,
                // which may otherwise cost a read command.
                var catalogValuesToTransform = GetCatalogFieldsValuesForQueryResultSetRow(row);
                if (0 == catalogValuesToTransform.Count) { continue; }

                // In the specific-language case -1 is passed, and that branch never uses the field
                // id.
                Language targetLanguage = GetCatalogLanguageForResultSetRow(row, null != languageSourceField ? languageSourceField.FieldId : -1, options);
                if (null == targetLanguage) { continue; }

                GetLanguageTransformationValues(row, catalogValuesToTransform, targetLanguage, languageTransformationData);
            }
            return languageTransformationData;

        }

        #region LanguageTransformationResult
        /// <summary>
        /// Four dictionary levels: row key, then info area id, then record id, then field id mapped
        /// to the translated text.
        /// </summary>
        public class LanguageTransformationResult : Dictionary<string, LanguageTransformationRow>
        {
            internal void Add(string rowKey, string recordInfoareaId, string recordId, string fieldId, string fieldValue)
            {
                LanguageTransformationRow row;
                if (!TryGetValue(rowKey, out row)) { Add(rowKey, row = new LanguageTransformationRow()); }
                LanguageTransformationInfoarea infoarea;
                if (!row.TryGetValue(recordInfoareaId, out infoarea)) { row.Add(recordInfoareaId, infoarea = new LanguageTransformationInfoarea()); }
                LanguageTransformationRecord record;
                if (!infoarea.TryGetValue(recordId, out record)) { infoarea.Add(recordId, record = new LanguageTransformationRecord()); }
                // A field that is already present keeps its first text, and the call returns
                // instead of letting Dictionary.Add throw on the duplicate key.
                if (record.ContainsKey(fieldId)) { return; }
                record.Add(fieldId, fieldValue);
            }
        }
        #endregion LanguageTransformationResult

        #region LanguageTransformationRow
        public class LanguageTransformationRow : Dictionary<string, LanguageTransformationInfoarea>
        {
        }
        #endregion LanguageTransformationRow

        #region LanguageTransformationInfoarea
        public class LanguageTransformationInfoarea : Dictionary<String, LanguageTransformationRecord>
        {
        }
        #endregion LanguageTransformationInfoarea

        #region LanguageTransformationRecord
        public class LanguageTransformationRecord : Dictionary<String, string>
        {
        }
        #endregion LanguageTransformationRecord

        #region Helpers

        /// <summary>
        /// When both flags are set the info-area mode is the one later used per row, but the
        /// specific language is still checked here and can reject the options.
        /// </summary>
        private bool OptionsValidForExecution(LanguageTransformationOptions options)
        {
            if (null == options) { return false; }
            if (!options.UseLanguageFromInfoArea && !options.UseSpecificLanguage) { return false; }
            if (options.UseLanguageFromInfoArea && string.IsNullOrEmpty(options.InfoAreaId)) { return false; }
            if (options.UseSpecificLanguage)
            {
                // A language of -1 or one equal to the session's own code is rejected, so Execute
                // returns null before looking at any rows.
                if (-1 == (int)options.Language || options.Language == _crmSessionCatalogLanguage.Code) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Objects that are null, have no info area service, or have no set catalog fields are left
        /// out, so every entry holds at least one value.
        /// </summary>
        private Dictionary<IBusinessObject, List<FieldAndValue>> GetCatalogFieldsValuesForQueryResultSetRow(IResultSetRow row)
        {
            Dictionary<IBusinessObject, List<FieldAndValue>> catalogValuesToTransform = new Dictionary<IBusinessObject, List<FieldAndValue>>();
            
            foreach (IBusinessObject bo in row)
            {
                if (null == bo) { continue; }
                var infoareaService = _services.GetInfoAreaService(bo.InfoArea.InfoAreaId);
                if (null == infoareaService) { continue; }

                // Only catalog fields (variable or fixed) are transformed; the language itself is resolved
                // per row later.
                List<int> catalogFieldIds = bo.FieldIds.Where(fid => infoareaService.Schema[fid].IsCatalog()).ToList();
                if (0 == catalogFieldIds.Count) { continue; }

                List<FieldAndValue> catalogValues = new List<FieldAndValue>();
                foreach (int catalogFieldId in catalogFieldIds)
                {
                    if (!bo.IsSet(catalogFieldId)) { continue; }
                    // The field id is stored as a string and is parsed back with int.Parse when
                    // the catalog is looked up.
                    catalogValues.Add(new FieldAndValue(catalogFieldId.ToString(), bo.Get(catalogFieldId)));
                }
                if (0 == catalogValues.Count) { continue; }
                catalogValuesToTransform.Add(bo, catalogValues);
            }
            return catalogValuesToTransform;
        }

        /// <summary>
        /// The stored value is a catalog language code, which is matched against
        /// Language.CatalogCode rather than the system code; for example "3" selects the language
        /// whose CatalogCode is 3, while "0" or an empty value gives null. A value that is not
        /// numeric makes int.Parse throw.
        /// </summary>
        private Language GetCatalogLanguageForRecord(IBusinessObject languageSourceRecord, int languageSourceFieldId)
        {
            string targetLanguage;
            if (languageSourceRecord.FieldIds.Contains(languageSourceFieldId)
                && languageSourceRecord.IsSet(languageSourceFieldId))
            {
                // The already loaded value is used when the query included the field, which avoids
                // a read.
                targetLanguage = languageSourceRecord.Get(languageSourceFieldId);
            }
            else
            {
                IReadCommand readLanguageSourceField =
                    _services.GetInfoAreaService(languageSourceRecord.InfoArea.InfoAreaId)
                        .CreateCommand<IReadCommand>();
                readLanguageSourceField.RecordId = languageSourceRecord.RecordId;
                readLanguageSourceField.OutputFields.Add(languageSourceFieldId);
                // One read command runs per row whose record lacks the field, fetching only that
                // field by record id.
                readLanguageSourceField.Execute();
                targetLanguage = null != readLanguageSourceField.BusinessObject
                    ? readLanguageSourceField.BusinessObject.Get(languageSourceFieldId)
                    : null;
            }
            // the languages are a mess. the language fields in infoareas use the 'catalog' language codes, while the catalog code and language values service use the 'system' language codes
            // this is why the query below is needed
            if (string.IsNullOrEmpty(targetLanguage)) { return null; }
            if (0 == int.Parse(targetLanguage)) { return null; }
            return _services.Get<ILanguagesService>().Languages.FirstOrDefault<Language>(l => l.CatalogCode == int.Parse(targetLanguage));
        }

        private Language GetCatalogLanguageForResultSetRow(IResultSetRow row, int languageSourceFieldId, LanguageTransformationOptions options)
        {
            if (options.UseLanguageFromInfoArea)
            {
                // Only the first record of the info area in the row decides the language for the
                // whole row.
                IBusinessObject languageSourceRecord = row.FirstOrDefault(bo => null != bo && bo.InfoArea.InfoAreaId == options.InfoAreaId);
                if (null == languageSourceRecord) { return null; }
                return GetCatalogLanguageForRecord(languageSourceRecord, languageSourceFieldId);
            }
            else if (options.UseSpecificLanguage)
            {
                // Repeats the options check, so a language equal to the session's yields null here
                // as well.
                if (-1 == (int)options.Language || options.Language==_crmSessionCatalogLanguage.Code) { return null; }
                // Here the match is on Uid.Code, unlike the info-area branch, which compares
                // CatalogCode.
                return _services.Get<ILanguagesService>().Languages.FirstOrDefault(l => options.Language == l.Uid.Code);
            }
            return null;
        }
        
        /// <summary>
        /// Each value is mapped through its catalog code. For example, if the session text "Red"
        /// has code 5 in this catalog, the target-language value with code 5 supplies the text that
        /// is recorded.
        /// </summary>
        private void GetLanguageTransformationValues(IResultSetRow row, Dictionary<IBusinessObject, List<FieldAndValue>> catalogValuesToTransform, Language targetCatalogLanguage, LanguageTransformationResult languageTransformationData)
        {
            var catalogsService = _services.Get<ICatalogsService>();
            foreach (var pair in catalogValuesToTransform)
            {
                var infoareaService = _services.GetInfoAreaService(pair.Key.InfoArea.InfoAreaId);
                if (null == infoareaService) { continue; }

                foreach (var value in pair.Value)
                {
                    // Empty values have no catalog text to match and are skipped.
                    if (string.IsNullOrEmpty(value.Value)) { continue; }

                    ICatalog catalog = catalogsService.GetCatalog(new FieldUid(pair.Key.InfoArea.InfoAreaId, int.Parse(value.Field)));
                    CatalogUid catalogUid = new CatalogUid(catalog.CatalogNo, catalog.Fixed);
                    ICatalogValueCollection currentLanguageCatalogValues = catalogsService.GetValues(catalogUid, _crmSessionCatalogLanguage);
                    ICatalogValueCollection targetLanguageCatalogValues = catalogsService.GetValues(catalogUid, targetCatalogLanguage.Uid);
                    // A catalog with no values in either language cannot be mapped, so the field
                    // is left out of the result.
                    if (null == targetLanguageCatalogValues || 0 == targetLanguageCatalogValues.Count) { continue; }
                    if (null == currentLanguageCatalogValues || 0 == currentLanguageCatalogValues.Count) { continue; }

                    // When no session value has this text the code is null and the field is skipped.
                    int? valueCatalogCode = currentLanguageCatalogValues.Where(v => v.Text == value.Value).Select(v => (int?)v.Code).FirstOrDefault();
                    ICatalogValue transformedValue = targetLanguageCatalogValues.FirstOrDefault(v => v.Code == valueCatalogCode);
                    if (null == transformedValue) { continue; }
                    
                    // The key lists every non-null object of the row as "infoAreaId:recordId"
                    // joined by ";", for example "FI:12;KP:34", so all fields of one row share it.
                    string rowKey =
                        string.Join(";",
                            row.Where(b => null != b)
                                .Select(b => string.Format("{0}:{1}", b.InfoArea.InfoAreaId, b.RecordId)));
                    languageTransformationData.Add(rowKey, pair.Key.InfoArea.InfoAreaId, pair.Key.RecordId.ToString(), value.Field, transformedValue.Text);
                }
                    
            }
        }

        #endregion Helpers
    }
}
