/*
 * Looks for MD records addressed to the current user since the last poll and writes the first of
 * them, in field 4010 order, as a "Messages" element on the channel. The poll time comes from
 * PolledWebJob, which stores the current time before any check, so the next poll starts from now
 * even when this one returns early.
 */
using System.Linq;
using update.Crm;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Configuration;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using update.Server.Web.Jobs;
using update.Crm.Contracts;

namespace update.Web.Jobs
{
    [Export(Name = "PolledJobs/Messages")]
    internal class NewMessagesJob : PolledWebJob, IPolledJob
    {
        protected override string LastPollSettingPath
        {
            get { return "Web/Jobs/LastPoll/NewMessages"; }
        }

        public void Execute(IServiceLocator services, IChannelWriter writer, System.DateTime? lastKnownPollTime)
        {
            var lastPoll = GetLastAndSaveCurrentPollTime(services, lastKnownPollTime);
            var session = services.Get<ICrmBaseSession>();

            var mdIA = session.DatabaseSchema["MD"];
            // Returns without output when the lowest bit of the user's rights on MD is clear.
            if (((int)mdIA.Rights & 0x1) == 0)
                return;

            var usrReadOnly = RepTools.FormatId(session.User.RepId);

            // Together these keep records whose field 4010 is after the last poll's date, or on
            // that same date with field 4015 at or after the poll's time; a record on the same
            // date but earlier in the day is dropped.
            var sameDay = Filter.Greater(4010, DateTools.ToYYYYMMDD(lastPoll));
            var timeForSameDay = Filter.And
                (
                Filter.Equals(4010, DateTools.ToYYYYMMDD(lastPoll)),
                Filter.GreaterEqual(4015, DateTools.ToHHMMSSFFF(lastPoll))
                );

            var filter = Filter.And
                (
                Filter.Equals(0, usrReadOnly),
                Filter.Or(sameDay, timeForSameDay)
                );

            var lookupIDs = services.FromInfoArea("MD");
            // At most 10 rows are read, so newRecords below never exceeds 10 even when more
            // records match.
            var lookup = lookupIDs.Select(new[] { 3 /*Message Type*/, 19 /*ofRep ID*/, 8 })
                .Where(filter)
                .OrderBy(4010)
                .LimitTo(10)
                .Execute();

            var result = lookup.FirstOrDefault();
            if (result == null)
                return;

            writer.WriteElementStart("Messages");
            writer.Write("messageType", result.Get(3));
            writer.Write("ofRep", result.Get(19));
            result.Uid.Feed(writer);

            var messageText = result.Get(8);
            // Longer texts are cut to 72 characters plus "...", so a 100-character text becomes 75
            // characters; a text of exactly 75 characters is kept whole.
            if (messageText.Length > 75)
                writer.Write("messageText", messageText.Substring(0, 72) + "...");
            else
                writer.Write("messageText", messageText);

            writer.Write("newRecords", lookup.Count);
            writer.Write("newRecordsMessage", Texts.Current.TXT_CheckForNewRecords_Text_1);
            writer.WriteElementEnd();
        }
    }
}
