using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides access to catalog values.
	/// </summary>
	public interface ICatalogValuesCache
	{
		#region Methods

		/// <summary>
		/// Every lookup in this cache may return null, so callers must check the result. Unlike
		/// ICatalogValueCollection there is no non-null form.
		/// </summary>
		[CanBeNull]
		ICatalogValue ValueFromCode(
			[NotNull] IBusinessObject bo,
			int fieldId,
			int code);

		[CanBeNull]
		ICatalogValue ValueFromExternalKey(
			[NotNull] IBusinessObject bo,
			int fieldId,
			string externalKey);

		[CanBeNull]
		ICatalogValue ValueFromText(
			[NotNull] IBusinessObject bo,
			int fieldId,
			string text);

		/// <summary>
		/// The CatalogUid overloads need no business object or field id. The bo overloads require a
		/// non-null bo. parentValue is optional.
		/// </summary>
		[CanBeNull]
		ICatalogValue ValueFromCode(
			CatalogUid uid,
			int code,
			string parentValue = null);

		[CanBeNull]
		ICatalogValue ValueFromExternalKey(
			CatalogUid uid,
			string externalKey,
			string parentValue = null);

		[CanBeNull]
		ICatalogValue ValueFromText(
			CatalogUid uid,
			string text,
			string parentValue = null);

		[CanBeNull]
		ICatalogValueCollection GetValues(
			[NotNull] IBusinessObject bo,
			int fieldId);

		/// <summary>
		/// Overloads without a LanguageUid leave the language choice to the implementation.
		/// </summary>
		[CanBeNull]
		ICatalogValueCollection GetValues(
			[NotNull] IBusinessObject bo,
			int fieldId,
			LanguageUid language);

		[CanBeNull]
		ICatalogValueCollection GetValues(
			CatalogUid uid);

		[CanBeNull]
		ICatalogValueCollection GetValues(
			CatalogUid uid,
			string parentValue);

		[CanBeNull]
		ICatalogValueCollection GetValues(
			CatalogUid uid,
			string parentValue,
			LanguageUid language);

		[CanBeNull]
		ICatalogValueCollection GetValues(
			CatalogUid uid,
			LanguageUid language);

		#endregion // Methods
	}
}
