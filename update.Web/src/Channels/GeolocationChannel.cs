using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.Geolocation;
using update.Crm.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;

// NOTE: If you change the name of the 'Channel' class, please also revise 'ChannelBaseService' because there the term 'Channel' is hard-coded
namespace update.Web.Channels
{
    /// <summary>
    /// Provides geolocation channel methods.
    /// </summary>
    [Channel]
    public sealed class GeolocationChannel : Channel
    {
        /// <summary>
        /// Finds the address for a given record.
        /// </summary>
        /// <param name="uid">The record uid pointing to the record for which to get the address.</param>
        /// <param name="strategy">The strategy for finding the address.</param>
        /// <returns>An instance of address specifying the address that was found. Or <value>null</value> if no address could be found.</returns>
        [ChannelMethod]
        public Address FindAddressFor(RecordUid uid, FindAddressStrategy strategy)
        {
            // The address is looked up by the geolocation service; a null result means no address
            // was found.
            var geo = Services.Get<IGeolocationService>();
            return geo.FindAddressFor(uid, strategy);
        }

        /// <summary>
        /// Gets the geolocation settings of the current user.
        /// </summary>
        /// <returns>An instance of <see cref="GeolocationSettings"/>.</returns>
        [ChannelMethod]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public GeolocationSettings GetSettings()
        {
            // This returns the service's settings for the current user as the service holds them.
            var svc = Services.Get<IGeolocationService>();
            return svc.Settings;
        }
    }
}
