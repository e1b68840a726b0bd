using System;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides access to catalog value information provided within the entities of the data model.
	/// </summary>
	public interface ICatalogValue
	{
		#region Properties

		/// <summary>
		/// Numeric code that FromCode and ValueFromCode look up. ParentCode of child values points
		/// at this number, so a code cannot change without also changing the entries below it in a
		/// hierarchical catalog.
		/// </summary>
		int Code { get; }
        /// <summary>
        /// The language aware text of the value
        /// </summary>
		string Text { get; }
        /// <summary>
        /// if not locked the value can be deleted by the user in gui or vs on request of business con.
        /// </summary>
		bool IsLocked { get; }
        /// <summary>
        /// The only settable member of this interface; every other value is read-only through it.
        /// These access rights belong to the single entry and are kept apart from the catalog-level
        /// RightsFlags on ICatalog.
        /// </summary>
        CatalogEntryAccessRights Rights { get; set; }
        /// <summary>
        /// In case a catalog is used across tenants a TenantNo can be used.
        /// </summary>
		int TenantNo { get; }
        /// <summary>
        /// To be sure to find a catalog value we may use the External Key that is located at the _Local_Description field of the catalog
        /// </summary>
		string ExternalKey { get; }
        /// <summary>
        /// In case a catalog is hierachical organized in trees the parent is described here.
        /// </summary>
		int ParentCode { get; }
        /// <summary>
        /// Catalog values won't be orderd by text but by their sortnumber, that defaults to code but might be changedin case of translations etc.
        /// </summary>
		int SortNumber { get; }
        /// <summary>
        /// If you want a special format for display you may change here.
        /// </summary>
		string DisplayText { get; }
        /// <summary>
        /// This is the language independant name of the catalog
        /// </summary>
		string Name { get; }
        /// <summary>
        /// This is the optional Description of the catalog value
        /// </summary>
		string Description { get; }
        /// <summary>
        /// To validate catalogs entries you may use the validity dates
        /// </summary>
		DateTime ValidFrom { get; }
        /// <summary>
        /// To validate catalogs entries you may use the validity dates
        /// </summary>
		DateTime ValidUntil { get; }

		#endregion // Properties
	}
}
