/*
 * Set RecordId, then call Execute to get an IListing; Listing is a read-only property.
 */
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface ICreateListingCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        IListing Listing { get; }
        IListing Execute();
    }
}
