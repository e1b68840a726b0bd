/*
 * Resolves a fixed-catalog value for a virtual info area ident field in one of three ways: by
 * code, by base-language text plus tenant, or by external key. Whichever parts were not given are
 * then filled in from the CatalogValue that was found. IdentFixedCatalogField.Init picks one
 * method according to how the field was defined.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Logging;

namespace update.Crm.Schema.Virtual
{
    internal static class IdentCatalogFieldHelper
    {
        /// <summary>
        /// The value has already been looked up by code; this only copies out its text, tenant and
        /// external key.
        /// </summary>
        internal static void InitializationModeCode(CatalogValue catalogValue, out string textInBaseLanguage, out int tenantNo, out string externalKey)
        {
            textInBaseLanguage = catalogValue.TextInBaseLanguage;
            tenantNo = catalogValue.TenantNo;
            externalKey = catalogValue.ExternalKey;
        }

        /// <summary>
        /// The ref parameters may be rewritten when the numeric fallback below takes effect.
        /// </summary>
        internal static void InitializationModeBaseLang(CatalogCache cache, string infoAreaId, int fieldId, ref string textInBaseLanguage,
                                                        ref int tenantNo, [NotNull] out CatalogValue value)
        {
            if (cache == null)
            {
                throw new ArgumentNullException("cache");
            }

            // Blank text cannot identify a catalog entry and is rejected before any lookup.
            if (string.IsNullOrWhiteSpace(textInBaseLanguage))
            {
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                                                              "Empty field values are not allowed for virtual datamodel definition - field id {0}.",
                                                              fieldId));
            }
            else
            {
                try
                {
                    // Needs an exact match on both text and tenant. If there is none, the cache
                    // throws InvalidOperationException.
                    value = cache.GetValueByBaseLangText(textInBaseLanguage, tenantNo);
                }
                catch (InvalidOperationException fault)
                {
                    int code;
                    // Fallback for text that parses as an integer: it is taken as a code. For
                    // example, value "5" with no entry whose text is "5" resolves GetValue(5), and
                    // text and tenant are replaced by that entry's stored ones. An unknown code
                    // still throws ArgumentException from GetValue.
                    if (int.TryParse(textInBaseLanguage, out code))
                    {
                        value = cache.GetValue(code);
                        textInBaseLanguage = value.TextInBaseLanguage;
                        tenantNo = value.TenantNo;
                        Log.Current.InfoFormat(LogFacilities.VirtualDataModel,
                            "Deprecated ident field '{0}' for virtual info area '{1}' detected. Please use attribute 'code' instead of 'value'.", fieldId, infoAreaId);
                        Trace.TraceError("Unable to get the value by code. {0}", fault);
                    }
                    else
                    {
                        // Non-numeric text that has no match keeps the original
                        // InvalidOperationException and its stack trace.
                        throw;
                    }
                }
            }
        }

        internal static void InitializationModeExtKey(CatalogCache cache, string externalKey, int fieldId, out CatalogValue value,
            out int code, out string textInBaseLanguage, out int tenantNo)
        {
            if (cache == null)
            {
                throw new ArgumentNullException("cache");
            }

            // A blank external key is rejected before any lookup.
            if (string.IsNullOrWhiteSpace(externalKey))
            {
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                                                              "Empty external keys are not allowed for virtual datamodel definition - fieldid {0}",
                                                              fieldId));
            }

            // Throws InvalidOperationException when no cached value carries this key.
            value = cache.GetValueByExternalKey(externalKey);
            code = value.Code;
            textInBaseLanguage = value.TextInBaseLanguage;
            tenantNo = value.TenantNo;
        }
    }
}
