/*
 * Reads one field of one record through the info area service of the record's info area and writes
 * its value under skypeForBusinessContactId.
 */
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Channels.Contracts
{
    [Channel]
    public class SkypeForBusinessChannel : Channel
    {
        [ChannelMethod]
        public void GetSkypeForBusinessContactId(IChannelWriter writer, RecordUid uid, int fieldId)
        {
            // The query selects only the requested field of the record that uid identifies.
            string skypeForBusinessContactID = Services.GetInfoAreaService(uid.InfoAreaId)
                .From(uid).Select(fieldId).Execute().Get(fieldId);

            writer.Write("skypeForBusinessContactId", skypeForBusinessContactID);
        }
    }
}
