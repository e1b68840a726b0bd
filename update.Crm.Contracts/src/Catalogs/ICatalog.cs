using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides access to catalog information provided within the entities of the data model.
	/// </summary>
	public interface ICatalog
	{
		#region Properties

		/// <summary>
		/// Gets the value which uniquly identifies each catalog.
		/// </summary>
		int CatalogNo { get; }

		/// <summary>
		/// Gets the value which uniquly identifies the origin of the catalog.
		/// </summary>
		/// <remarks>
		/// If the value was assigned to the catalog by the user this value will be the identifier of
		/// the user.If it was assigned by the core system this value will be the identifier of the core (0).
		/// </remarks>
		int CatalogNoCore { get; }

		/// <summary>
		/// Gets the name of the catalog.
		/// </summary>
		string Text { get; }

		/// <summary>
		/// Gets a value indicating whether the catalog is fixed or not. Fixed 
		/// catalogs have a unique set of catalog codes that can be translated into 
		/// a serie of catalog values each having additional information and user
		/// settings (e.g. valid from, valid until).
		/// </summary>
		bool Fixed { get; }

		/// <summary>
		/// Gets the value which uniquly identifies each catalog instance.
		/// </summary>
		int ParentCatalogNo { get; }

		/// <summary>
		/// Gets the internal name of the catalog.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets a bit set of flags describing the rights granted on this catalog.
		/// </summary>
		RightsFlags Rights { get; }

		#endregion // Properties
	}
}
