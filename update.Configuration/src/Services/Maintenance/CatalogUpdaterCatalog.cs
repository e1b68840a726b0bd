using System;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Maintenance;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using CatalogValue = update.Configuration.Entities.CatalogValue;
using Catalog = update.Configuration.Contracts.Services.Catalog;

namespace update.Configuration.Services.Maintenance {
	/// <summary>
	/// Catalog class for CatalogUpdater
	/// </summary>
	internal class CatalogUpdaterCatalog {
		public bool FixedCatalog { get; set; }

		public bool CatalogInDatabase { get; set; }

		/// <summary>
		/// Catalog number.
		/// </summary>
		public int CatalogNr { get; set; }

		/// <summary>
		/// The name of the catalog.
		/// </summary>
		public string? CatalogName { get; set; }

		/// <summary>
		/// References the catalog in another configuration having the same name and is base.
		/// If this catalog is fixed, the value is negated.
		/// </summary>
		/// <remarks>
		/// Is it the parent catalog? no, it's the core catalog.
		/// </remarks>
		public int CoreCatalogNr { get; set; }

		/// <summary>
		/// Identifies the parent catalog. Negative if this is a fixed catalog.
		/// Non-negative if this is not a fixed catalog but has a parent catalog.
		/// </summary>
		public int ParentCatalogNr { get; set; }

		/// <summary>
		/// The name of the parent catalog, may be <c>null</c>.
		/// </summary>
		public string? ParentCatalogName { get; set; }

		/// <summary>
		/// Used to determine this catalog is patched from core as we have to reassign the
		/// parent catalog number in this case.
		/// </summary>
		public int ParentCoreCatalogNr { get; set; }

		/// <summary>
		/// Values in this catalog. <c>null</c> if no values present.
		/// </summary>
		internal CatalogValue[]? CatalogValues { get; set; }

		/// <summary>
		/// The info area id that is affected by this catalog update.
		/// </summary>
		public string? InfoAreaId { get; set; }

		/// <summary>
		/// <see cref="ICatalogSynchronizationInfo.LastSyncDate"/>. The date when this catalog has been uploaded last.
		/// </summary>
		public DateTime LastSynchDate { get; set; }

		/// <summary>
		/// <see cref="ICatalogSynchronizationInfo.UniqueFieldId"/>
		/// </summary>
		public int UniqueFieldId { get; set; }

		/// <summary>
		/// How many times this catalog has been used. This is important in order to determine if catalog should be updated.
		/// If the usage count is 0, values are updateable, and the catalog has only been used once, the whole catalog will be updated if
		/// <see cref="CatalogSyncMode.ValuesIfKeyOnly"/> mode is used.
		/// </summary>
		public int UsageCount { get; set; }

		/// <summary>
		/// Number of values in database. This is important when the sync mode is <see cref="CatalogSyncMode.ValuesIfKeyOnly"/>.
		/// If the catalog in database holds no values, the values are updateable, and the catalog has only been used once,
		/// the whole catalog will be updated.
		/// </summary>
		public int ValuesInDatabase { get; set; }

		/// <summary>
		/// Defines how this catalog will be synchronized.
		/// </summary>
		public CatalogSyncMode SyncMode { get; set; }

		/// <summary>
		/// Determines if this is a base catalog.
		/// </summary>
		public bool IsBaseCatalog { get; set; }

		/// <summary>
		/// Determines if this catalog is already updated. Only used in CatalogUpdater.
		/// </summary>
		public bool IsAlreadyUpdated { get; set; }

		/// <summary>
		/// Creates new CatalogUpdaterCatalog
		/// </summary>
		public CatalogUpdaterCatalog() {
			// Without an explicit mode, the catalog is synchronized in the updater's mode (by default Code when fixed, else ExternalKey).
			SyncMode = CatalogSyncMode.NoChange;
		}

		/// <summary>
		/// Converts itself to <see cref="Catalog"/>
		/// </summary>
		public static explicit operator Catalog(CatalogUpdaterCatalog catalog) {
			return catalog.ToCatalog();
		}

		/// <summary>
		/// Creates a <see cref="Catalog"/> instance based on this instance.
		/// </summary>
		public Catalog ToCatalog() {
			// Only database-related fields are copied; CoreCatalogNr, SyncMode, CatalogValues and
			// the base flags are lost in the conversion.
			return new Catalog {
				CatalogNr = CatalogNr,
				CatalogInDatabase = CatalogInDatabase,
				CatalogName = CatalogName,
				FieldId = UniqueFieldId,
				InfoAreaId = InfoAreaId,
				LastSynchDate = LastSynchDate,
				ParentCatalogName = ParentCatalogName,
				ParentCatalogNr = ParentCatalogNr,
				UsageCount = UsageCount,
				ValuesInDatabase = ValuesInDatabase
			};
		}

		/// <summary>
		/// Decides if this instanz is a base catalog which is patched from core. Patched catalogs are
		/// considered to be base catalogs even if <see cref="CoreCatalogNr"/> is &gt; 19999. If this
		/// catalog is not identified as catalog, <see cref="IsBaseCatalog"/> is evaluated. 
		/// </summary>
		public bool IsBase() {
			bool isBase = IsBaseCatalog;
			// Inside this branch FixedCatalog is always false, so the negations below have no
			// effect and only CoreCatalogNr or CatalogNr is compared.
			if (!FixedCatalog && isBase) {
				// Changed at 08/11/2007, according to the following logics: if a catalog number is a negative number, 
				// the catalog in on prod, uses its negative core catalog... Thus if fixedCatalog, uses negative 
				// coreCatalogNr...
				// Changed at 2008-06-23, because of the fix catalogs: the catalog number has to be used,
				// if the core has been set to zero (were done in method CheckForFixCatalog...)
				int coreCatalogNr = FixedCatalog ? -CoreCatalogNr : CoreCatalogNr;
				// A core number of 0 falls back to the catalog's own number, e.g. core 0 and
				// CatalogNr 20005 yields base.
				if (coreCatalogNr == 0) {
					coreCatalogNr = (FixedCatalog) ? -CatalogNr : CatalogNr;
				}

				// The catalog is a base catalog but there was already an update before:
				// in the update_catalogs table the core_catalog_nr is set to the catalog_nr
				// while in the uploaded catalog the core_catalog_nr is lower than 20000.
				isBase = (coreCatalogNr >= 20000);
			}
			return isBase;
		}
	}
}
