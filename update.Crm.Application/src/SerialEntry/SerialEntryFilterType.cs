using System.Diagnostics.CodeAnalysis;

namespace update.Crm.SerialEntry
{
	/// <summary>
	/// Specifies the filter to apply when retrieving a collection of records from a SerialEntry template.
	/// </summary>
	public enum SerialEntryFilterType
	{
		/// <summary>
		/// No SerialEntry template. Not used.
		/// </summary>
		None,

		/// <summary>
		/// Specifies a SerialEntry that returns a single result.
		/// </summary>
		Total = 1,

		/// <summary>
		/// Specifies the "overview" SerialEntry.
		/// </summary>
		Overview,

		/// <summary>
		/// Specifies the "last order" SerialEntry.
		/// </summary>
		LastOrder,

		/// <summary>
		/// Specifies the "action" SerialEntry.
		/// </summary>
		Action,

		/// <summary>
		/// Specifies the "listing" SerialEntry.
		/// </summary>
		Listing,

		/// <summary>
		/// Specifies the "prio order" SerialEntry.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Prio")]
		PrioOrder,

		/// <summary>
		/// Specifies the "disclosed order" SerialEntry.
		/// </summary>
		DisclosedOrder,

		/// <summary>
		/// Specifies the "lead product type" SerialEntry.
		/// </summary>
		LeadProductType,

		/// <summary>
		/// Specifies the "sample" SerialEntry.
		/// </summary>
		Sample,

		/// <summary>
		/// Specifies the "disclosed credit note" SerialEntry.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Cred", Justification = "Named liked in the specification.")]
		DisclosedCredNote,

		/// <summary>
		/// Specifies the "prio credit note" SerialEntry.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Prio", Justification = "Named liked in the specification.")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Cred", Justification = "Named liked in the specification.")]
		PrioCredNote,

		/// <summary>
		/// The "disclosed installed base" SerialEntry.
		/// </summary>
		DisclosedInstalledBase,

		/// <summary>
		/// The "disclosed advert material" SerialEntry.
		/// </summary>
		DisclosedAdvertMaterial,

		/// <summary>
		/// The "disclosed order with resources only" SerialEntry.
		/// </summary>
		DisclosedOrderResources,

		/// <summary>
		/// This member has the next value after DisclosedOrderResources, and SalesOrganization is
		/// numbered after it, so Last is not the highest value. Stored numbers depend on this
		/// order.
		/// </summary>
		Last,

		/// <summary>
		/// The "sales organization" SerialEntry.
		/// </summary>
		SalesOrganization
	}
}
