using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides access to collections of catalog values.
	/// </summary>
	public interface ICatalogValueCollection : IEnumerable<ICatalogValue>
	{
		#region Properties

		/// <summary>
		/// Gets the catalog containing the values provided by this instance.
		/// </summary>
		[NotNull]
		ICatalog Catalog { get; }

		/// <summary>
		/// Gets the total amount of catalog values provided by this instance.
		/// </summary>
		int Count { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Annotated never to return null. When a code, text or external key may be absent, use the
		/// matching Try method, which reports a miss by returning false.
		/// </summary>
		[NotNull]
		ICatalogValue FromCode(int catalogCode);

		bool TryFromCode(int catalogCode, out ICatalogValue catalogValueFound);

		[NotNull]
		ICatalogValue FromText(string catalogText);

		bool TryFromText(string catalogText, out ICatalogValue catalogValueFound);

		/// <summary>
		/// Tests only whether a text exists, without returning the value.
		/// </summary>
		bool ContainsText(string catalogText);

		[NotNull]
		ICatalogValue FromExternalKey(string externalKey);

		bool TryFromExternalKey(string externalKey, out ICatalogValue catalogValueFound);

		#endregion // Methods
	}
}
