using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Start values of the catalog number ranges. The German note lists the ranges: 5000 and 6000
	/// for cross-vertical entries, 7000 and 8000 for the ones still in development, 10000 for
	/// partners, 20000 and up for aggregated verticals, 23000 to 25000 for specific vertical pairs,
	/// and 26000 and up free.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Nos")]
	public static class CatalogNos
	{
		/* First strike!
		 * Bitte auf freie Nummernkreise achten! Die Liste unten kann den aktuellsten Stand nicht vollstaendig widerspiegeln.
		 * 6000+: Benutzerdefinierte Auspraegungen "vertikalenuebergreifend"
		 * 7000+: Benutzerdefinierte Auspraegungen "vertikalenuebergreifend", welche noch in der Entwicklung sind
		 * 	5000+: Benutzerdefinierte Auspraegungen "vertikalenuebergreifend"
		 * 	8000+: Benutzerdefinierte Auspraegungen "vertikalenuebergreifend", welche noch in der Entwicklung sind
		 * 10000+: Benutzerdefinierte Auspraegungen Partner
		 * 20000+: Benutzerdefinierte Auspraegungen vertikalenuebergreifend. Aggregierung aller Auspraegungen "Update" und "Partner" einer Produktinstallation.
		 * 	23000+: Vertikalspezifische benutzerdefinierte Auspraegungen BBand + BC
		 * 	24000+: Vertikalspezifische benutzerdefinierte Auspraegungn BBand + FS
		 * 	25000+: Vertikalspezifische benutzerdefinierte Auspraegungen für BC + FirstStrike(noch nicht verwendet!)
		 * 26000+: verfuegbar
		 * ...
		 */

		public const int UpdateVerticalBase = 6000;
		/// <summary>
		/// This range is for entries still in development. Each constant is the start of a range,
		/// and its end is the next range's start.
		/// </summary>
		public const int UpdateVerticalBaseDevelopment = 7000;
        /// <summary>
        /// Indicates a catalog entry which was created for a vertical application.
        /// </summary>
        public const int UpdateVertical = 5000;
        /// <summary>
        /// The development range that matches UpdateVertical.
        /// </summary>
        public const int UpdateVerticalDev = 8000;
		/// <summary>
		/// Start of the range for partner-defined entries.
		/// </summary>
		public const int Partner = 10000;
		/// <summary>
		/// Start of the aggregated vertical ranges. IsCoreCatalogNo compares against this value.
		/// </summary>
		public const int VerticalBase = 20000;
		/// <summary>
		/// Indicates a catalog entry which was created for a vertical BBand application.
		/// </summary>
		public const int VerticalBBandBC = 23000;
		/// <summary>
		/// Indicates a catalog entry which was created for a vertical BBand/FirstStrike application.
		/// </summary>
		public const int VerticalBBandFS = 24000;
		/// <summary>
		/// Indicates a catalog entry which was created for the BusinessCalc and FirstStrike application.
		/// <remarks>This application pair has not been created yet!</remarks>
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Cand")]
		public const int VerticalBCandFS = 25000;

		
		/// <summary>
		/// Determines whether the specified catalog number is core catalog number.
		/// </summary>
		/// <param name="catalogNo">The catalog no.</param>
		/// <returns>
		/// 	<c>true</c> if the specified catalog number is a core catalog number; otherwise, <c>false</c>.
		/// </returns>
		public static Boolean IsCoreCatalogNo(Int32 catalogNo)
		{
			// The comparison includes the range start, so 20000 itself returns true. For example,
			// 23000 gives true and 10000 gives false.
			return catalogNo >= VerticalBase;
		}
	}
}
