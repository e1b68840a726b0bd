/*
 * Identifies a record by a variable-catalog value, given as a code, an external key, base-language
 * text with a tenant number, or read from an XML node. Init gets the field's catalog cache from
 * the VirtualInitializer, resolves the given key to a catalog value and fills in the other two
 * forms. It then derives FieldValue (the plain code) and the filter value (the code with a hash
 * prefix). Init must run before CreateFilter, SetValue or GetValue, which read only these derived
 * values.
 */
using System;
using System.Globalization;
using System.Xml;
using JetBrains.Annotations;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Filters;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Virtual
{
	internal sealed class IdentVariableCatalogField : IdentField
	{
		/// <summary>
		/// Records which form of key the constructor was given; Init switches on it to decide what
		/// to look up.
		/// </summary>
		private readonly InitializationMode _initializedBy;

		private string _textInBaseLanguage;
		private int _code;
		private string _externalKey;
		private string _filterValue;
		private int _tenantNo;
		private CatalogValue _value;
		private CatalogCache _cache;

		public IdentVariableCatalogField(string infoAreaId, int fieldId, int code)
			: base(infoAreaId, fieldId, null)
		{
			_code = code;
			_initializedBy = InitializationMode.Code;
		}

		public IdentVariableCatalogField(string infoAreaId, int fieldId, string externalKey)
			: base(infoAreaId, fieldId, null)
		{
			_externalKey = externalKey;
			_initializedBy = InitializationMode.ExtKey;
		}

		public IdentVariableCatalogField(string infoAreaId, int fieldId, string textInBaseLanguage, int tenantNo = 0)
			: base(infoAreaId, fieldId, null)
		{
			_textInBaseLanguage = textInBaseLanguage;
			_tenantNo = tenantNo;
			_initializedBy = InitializationMode.BaseLang;
		}

		public IdentVariableCatalogField(string infoAreaId, [NotNull]XmlNode node)
			: base(infoAreaId, -1, null)
		{
			// Starts with field id -1; the helper sets the mode and the keys through the ref
			// arguments.
			InitializeCatalogFields(node, ref _initializedBy, ref _tenantNo, ref _code, ref _externalKey, ref _textInBaseLanguage);
		}

		public override void Init([NotNull] VirtualInitializer initializer)
		{
			_cache = initializer.GetVariableCatalogCache(InfoAreaId, FieldId);

			switch (_initializedBy)
			{
				case InitializationMode.Code:
					// Code 0 is rejected for this mode, so a definition must give a nonzero code.
					if (_code == 0)
					{
						throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Code 0 on varcat field values are not allowed for virtual datamodel definition - fieldid {0}", FieldId));
					}
					_value = _cache.GetValue(_code);
					// The helper fills the text, tenant and external key from the resolved value.
					IdentCatalogFieldHelper.InitializationModeCode(_value, out _textInBaseLanguage, out _tenantNo, out _externalKey);
					break;

				case InitializationMode.BaseLang:
					// The helper may update the text and tenant through ref and returns the
					// matching value, from which the code and external key are taken.
					IdentCatalogFieldHelper.InitializationModeBaseLang(_cache, InfoAreaId, FieldId, ref _textInBaseLanguage, ref _tenantNo, out _value);
					_code = _value.Code;
					_externalKey = _value.ExternalKey;
					break;

				case InitializationMode.ExtKey:
					IdentCatalogFieldHelper.InitializationModeExtKey(_cache, _externalKey, FieldId, out _value, out _code, out _textInBaseLanguage, out _tenantNo);
					break;
			}

			// For example, code 17 gives FieldValue "17" and filter value "#17".
			FieldValue = _code.ToString(CultureInfo.CurrentCulture);
			_filterValue = "#" + _code;
		}

		public override IFilterNode CreateFilter(IServiceLocator services)
		{
			// Records match when the field equals the hash-prefixed code.
			return Filter.Equals(FieldId, _filterValue);
		}

		public override void SetValue(IBusinessObject bo)
		{
			// Numeric encoding stores the plain code; any other encoding (hash-prefixed variable
			// catalog values among them) gets the hash-prefixed form used in filters.
			if (bo.CatalogValueEncoding == CatalogValueEncoding.Numeric)
			{
				bo.Set(FieldId, FieldValue);
				return;
			}
			bo.Set(FieldId, _filterValue);
		}

		/// <summary>
		/// Both base-text types return the stored base-language text and Numeric returns the code
		/// as a string; every other type looks the text up through the cache, using the given
		/// services.
		/// </summary>
		public override string GetValue(IServiceLocator services, CatalogValueType catalogValueType)
		{
			switch (catalogValueType)
			{
				case CatalogValueType.BaseText:
				case CatalogValueType.BaseTextAndNumeric:
					return _textInBaseLanguage;
				case CatalogValueType.Numeric:
					return FieldValue;
			}
			return _cache.GetText(_value, services);
		}
	}
}
