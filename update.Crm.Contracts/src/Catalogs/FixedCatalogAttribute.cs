/*
 * Marks an enum with a catalog number and an optional vertical; an enum may carry several of these
 * attributes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Catalogs
{
	[AttributeUsage(AttributeTargets.Enum, AllowMultiple = true)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	public sealed class FixedCatalogAttribute : Attribute
	{
		/// <summary>
		/// The enum value is cast to its integer, so both constructors store the same kind of
		/// number in CatalogNo.
		/// </summary>
		public FixedCatalogAttribute(FixedCatalog fixedCatalog)
			: this((int)fixedCatalog)
		{
		}

		public FixedCatalogAttribute(int catalogNo)
		{
			CatalogNo = catalogNo;
		}

		public VerticalType Vertical { get; set; }

		public int CatalogNo { get; private set; }
	}
}
