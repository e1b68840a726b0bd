/*
 * Represents an ident field whose value is an entry of a fixed catalog. The entry can be defined
 * by code, by external key, by base-language text and tenant, or by an XML node. Init fetches the
 * catalog cache, resolves the missing identifying parts through IdentCatalogFieldHelper, then
 * stores the code as FieldValue and "#" plus the code as the filter value. Init must therefore run
 * before CreateFilter, SetValue or GetValue, since they rely on _filterValue, FieldValue, _cache
 * and _value.
 */
using System;
using System.Globalization;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Filters;
using update.Crm.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;


namespace update.Crm.Schema.Virtual
{
    internal sealed class IdentFixedCatalogField : IdentField
    {
        /// <summary>
        /// Readonly, yet assignable through ref from the XML constructor, because that happens
        /// inside a constructor.
        /// </summary>
        private readonly InitializationMode _initializedBy;
        private int _code;
        private int _tenantNo;
        private string _externalKey;
        private string _filterValue;
        private string _textInBaseLanguage;
        private CatalogCache _cache;
        private CatalogValue _value;

        internal IdentFixedCatalogField(string baseInfoAreaId, int fieldId, int code)
            : base(baseInfoAreaId, fieldId, null)
        {
            _code = code;
            _initializedBy = InitializationMode.Code;
        }

        internal IdentFixedCatalogField(string infoAreaId, int fieldId, string externalKey)
            : base(infoAreaId, fieldId, null)
        {
            _externalKey = externalKey;
            _initializedBy = InitializationMode.ExtKey;
        }

        internal IdentFixedCatalogField(string infoAreaId, int fieldId, string textInBaseLanguage, int tenantNo = 0)
            : base(infoAreaId, fieldId, null)
        {
            _textInBaseLanguage = textInBaseLanguage;
            _tenantNo = tenantNo;
            _initializedBy = InitializationMode.BaseLang;
        }

        /// <summary>
        /// The base constructor leaves FieldId at -1 until a fieldId attribute sets it.
        /// </summary>
        internal IdentFixedCatalogField(string baseInfoAreaId, XmlNode node)
            : base(baseInfoAreaId)
        {
            InitializeCatalogFields(node, ref _initializedBy, ref _tenantNo, ref _code, ref _externalKey, ref _textInBaseLanguage);
        }

        public override IFilterNode CreateFilter(IServiceLocator services)
        {
            // Matches the catalog entry in its "#code" form; for example, code 12 gives "#12".
            return Filter.Equals(FieldId, _filterValue);
        }

        public override void SetValue(IBusinessObject bo)
        {
            // Numeric encoding receives the bare code string; every other encoding receives the
            // "#code" form.
            bo.Set(FieldId, bo.CatalogValueEncoding == CatalogValueEncoding.Numeric ? FieldValue : _filterValue);
        }

        public override void Init(VirtualInitializer initializer)
        {
            // One cache per base info area and field id, supplied by the initializer.
            _cache = initializer.GetFixedCatalogCache(InfoAreaId, FieldId);
            switch (_initializedBy)
            {
                case InitializationMode.Code:
                    // optimized: use code to identify the value in the catalog
                    // In this case, retrieve the other two fields
                    _value = _cache.GetValue(_code);
                    IdentCatalogFieldHelper.InitializationModeCode(_value, out _textInBaseLanguage, out _tenantNo,
                        out _externalKey);
                    break;
                case InitializationMode.BaseLang:
                    // Code and external key come from the found value; text and tenant can be
                    // replaced by the helper's numeric-code fallback.
                    IdentCatalogFieldHelper.InitializationModeBaseLang(_cache, InfoAreaId, FieldId, ref _textInBaseLanguage, ref _tenantNo, out _value);
                    _code = _value.Code;
                    _externalKey = _value.ExternalKey;
                    break;
                case InitializationMode.ExtKey:
                    IdentCatalogFieldHelper.InitializationModeExtKey(_cache, _externalKey, FieldId, out _value, out _code,
                        out _textInBaseLanguage, out _tenantNo);
                    break;
            }
            // Every mode ends with _code set, so both value forms are derived from it here.
            FieldValue = _code.ToString(CultureInfo.CurrentCulture);
            _filterValue = "#" + _code;
        }

        public override string GetValue(IServiceLocator services, CatalogValueType catalogValueType)
        {
            // Numeric and BaseTextAndNumeric give the code string; any other type yields the
            // catalog text for the session language, which is loaded on demand by the cache.
            return catalogValueType == CatalogValueType.Numeric || catalogValueType == CatalogValueType.BaseTextAndNumeric
                       ? FieldValue
                       : _cache.GetText(_value, services);
        }
    }
}
