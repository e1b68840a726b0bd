/*
 * Extension methods that add catalog values through an ICatalogsService and look up the enum type
 * registered for a fixed catalog. The business object overloads take the new value's base text
 * from the given field. For a dependent catalog they also take the parent value from the field's
 * parent field. Every overload builds a NewCatalogValue and passes it to AddValue with the field's
 * uid.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Crm.Contracts.Catalogs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using LanguageText = update.Crm.Contracts.Services.LanguageText;

namespace update.Crm.Extensions {
	public static class CatalogsServiceExtensions {
		/// <summary>
		/// The catalogs parameter is not used; the lookup goes through the IVerticalService of
		/// Application.Current, keyed by the fixed catalog's integer value.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "catalogs", Justification = "Have mercy dear mr cop, we so much like this!")]
		public static Type GetFixedCatalogEnumType(this ICatalogsService catalogs, FixedCatalog fixedCatalog) {
			Type enumType;
			if (!Application.Current.Get<IVerticalService>().TryGetFixedCatalogEnumType((int)fixedCatalog, out enumType)) {
				throw new ArgumentException(String.Format(System.Globalization.CultureInfo.InvariantCulture,
					"No enum has been registered for fixed catalog '{0}'.", fixedCatalog), "fixedCatalog");
			}
			return enumType;
		}

		public static ICatalogValue AddCatalogValue(this ICatalogsService catalogs, IBusinessObject bo, int fieldId, LanguageText languageText) {
			string parentValue = null;
			var fieldSchema = bo.InfoArea.Schema[fieldId];
			if (fieldSchema.HasParentCatalog()) {
				parentValue = bo.Get(fieldSchema.CatalogParentFieldId);
				// For HTML-encoded business objects the parent value is prefixed with "#", so a
				// parent value "12" is passed as "#12".
				if (bo.CatalogValueEncoding == CatalogValueEncoding.HtmlEncoded) {
					parentValue = "#" + parentValue;
				}
			}
			// When languageText is null, LanguageTexts stays null; otherwise it holds that single
			// text.
			NewCatalogValue newValue = new NewCatalogValue {
				BaseLanguageText = bo.Get(fieldId),
				ParentCatalogValue = parentValue,
				LanguageTexts = (languageText == null ? null : new LanguageText[] { languageText })
			};
			return catalogs.AddValue(FieldUid.From(fieldSchema), newValue);
		}

		/// <summary>
		/// Same as the overload above, but LanguageTexts is left unset.
		/// </summary>
		public static ICatalogValue AddCatalogValue(this ICatalogsService catalogs, IBusinessObject bo, int fieldId) {
			string parentValue = null;
			var fieldSchema = bo.InfoArea.Schema[fieldId];
			if (fieldSchema.HasParentCatalog()) {
				parentValue = bo.Get(fieldSchema.CatalogParentFieldId);
				if (bo.CatalogValueEncoding == CatalogValueEncoding.HtmlEncoded) {
					parentValue = "#" + parentValue;
				}
			}
			NewCatalogValue newValue = new NewCatalogValue {
				BaseLanguageText = bo.Get(fieldId),
				ParentCatalogValue = parentValue,
			};
			return catalogs.AddValue(FieldUid.From(fieldSchema), newValue);
		}

		/// <summary>
		/// The parent value is passed exactly as given, with no "#" prefix applied.
		/// </summary>
		public static ICatalogValue AddCatalogValue(this ICatalogsService catalogs, FieldUid fieldUid, string baseLanguageText, string parentCatalogValue = null) {
			NewCatalogValue newValue = new NewCatalogValue {
				BaseLanguageText = baseLanguageText,
				ParentCatalogValue = parentCatalogValue
			};
			return catalogs.AddValue(fieldUid, newValue);
		}
	}
}
