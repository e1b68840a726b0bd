/*
 * Reacts to a segment-generated message by taking the segment ID from each of its detail entries.
 * It then asks the Lyris business service to refresh the contacts of those segments for the
 * message's mailing list.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using System.Linq;


namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    [Export(typeof(ILyrisSegmentEventsHandler), Scope = "update/Application/CrmBase")]
    public class LyrisSegmentEventsHandler : ILyrisSegmentEventsHandler
    {
        public void Handle(IServiceLocator services, SegmentGeneratedMessage segmentGenerated)
        {
            var businessService = services.Get<ILyrisBusinessService>();
            // Select is deferred, so the IDs are read only when the business service enumerates
            // them. An empty detail list passes an empty sequence.
            var segmentIds = segmentGenerated.SegmentGeneratedDetail.Select(d => d.SegmentID);
            businessService.RefreshSegmentContacts(segmentGenerated.MailingListID, segmentIds);
        }
    }
}
