using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

// NOTE: If you change the name of the 'Channel' class, please also revise 'ChannelBaseService' because there the term 'Channel' is hard-coded
namespace update.Web.Channels
{
    /// <summary>
    /// Provides data quality channel methods.
    /// </summary>
    [Channel]
    public class DataQualityChannel : Channel
    {
        /// <summary>
        /// Finds addresses.
        /// </summary>
        /// <param name="writer">The channel writer.</param>
        /// <param name="uid">The record to adjust the address.</param>
        /// <param name="fields">The fields and their values.</param>
        [ChannelMethod]
        public void FindAddress(IChannelWriter writer, RecordUid uid, FieldAndValue[] fields)
        {
            // A null result writes nothing to the writer, so the client gets an empty response and
            // no error.
            FindAddressResult result = Services.Get<IDataQualityService>().FindAddress(uid, fields);
            if (result == null) return;
            result.Feed(writer);
        }

        /// <summary>
        /// Gets all fields which belong to an address in the given info area.
        /// </summary>
        /// <param name="infoAreaId">The info area.</param>
        /// <returns>A collection of field definitions.</returns>
        [ChannelMethod]
        public IEnumerable<int> GetAddressCheckFields(string infoAreaId)
        {
            // The service defines which fields count as address fields for the given info area id.
            return Services.Get<IDataQualityService>().GetAddressCheckFields(infoAreaId);
        }
    }
}
