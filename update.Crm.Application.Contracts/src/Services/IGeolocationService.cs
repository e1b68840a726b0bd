/*
 * Exposes geolocation settings and finds an address for a record by a chosen FindAddressStrategy;
 * the result may be null.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Geolocation;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	public interface IGeolocationService
		{
		GeolocationSettings Settings { get; }
		[CanBeNull]
		Address FindAddressFor(RecordUid uid, FindAddressStrategy strategy);
		}
}
