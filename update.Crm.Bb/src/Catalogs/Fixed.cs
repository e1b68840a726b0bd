/*
 * Defines the Bb vertical's fixed catalog numbers and two value enums registered as fixed catalogs
 * for that vertical.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using update.Lib;
using update.Lib.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Catalogs;
using update.Crm.Schema;

namespace update.Crm.Bb.Catalogs
{
    // ----------------------------------------------------------------------------------
    public enum FixedCatalogBb
    {
        None = 0,

        /// <summary>
        /// Later members take implicit consecutive values, so OfferStatus is 12, Purpose 14 and
        /// OrderStatus 20; inserting or reordering a member renumbers every catalog after it,
        /// including the id the Purpose attribute reads.
        /// </summary>
        Supplier = 11,
        OfferStatus,
        Satisfaction,
        Purpose,
        BuildPhase,
        Closed,
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "PriceList")]
		CalcPriceList,
		PositionType,
		OpportunityLevel,
		OrderStatus,
    }

    // ----------------------------------------------------------------------------------
    [FixedCatalog((int)FixedCatalogBb.Purpose, Vertical = VerticalType.Bb)]
    public enum Purpose
    {
        Unknown = 0,
        Acquisition,
        Support,
        Query,
        Planning,
        Service,
    }

    // ----------------------------------------------------------------------------------
    [FixedCatalog(FixedCatalog.ContactType, Vertical = VerticalType.Bb)]
	public enum ContactType
	{
		/// <summary>
		/// Registered under the base ContactType catalog number rather than a Bb one; values run
		/// from 0 for Phone to 8 for Social.
		/// </summary>
		Phone = 0,
		Visit,
		Letter,
		Event,
		Fax,
		Email,
		Info,
		Internet,
		Social,
	}
}
