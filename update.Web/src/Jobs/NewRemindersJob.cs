/*
 * Reports the signed-in rep's most recent due reminder to a polling channel. Execute returns early
 * without output when bit 0 of the "ER" rights is clear. Otherwise it queries at most ten matching
 * records, newest first by field 4010, and writes one "Reminders" element built from the first of
 * them.
 */
using System;
using System.Linq;
using update.Crm;
using update.Crm.Contracts.Schema;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using update.Server.Web.Jobs;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Configuration;

namespace update.Web.Jobs
{
    [Export(Name = "PolledJobs/Reminders")]
    class NewRemindersJob : IPolledJob
    {
        public void Execute(IServiceLocator services, IChannelWriter writer, DateTime? lastKnownPollTime)
        {
            var now = DateTime.Now;

            var session = services.Get<ICrmBaseSession>();

            IInfoAreaSchema remindersInfoArea = session.DatabaseSchema["ER"];

            if (((int)remindersInfoArea.Rights & 1) == 0) return;

            var responsibleRepIdString = RepTools.FormatId(session.User.RepId);

            var futureReminders = Filter.Less(3, now.ToYYYYMMDD());
            // With futureReminders, this selects records whose field 3 and field 4 lie before the
            // current local time. At 14:30, a record dated today with a time of 14:15 qualifies
            // and one with 15:00 does not, while any earlier date qualifies whatever its time.
            var todayReminders = Filter.And(Filter.Equals(3, now.ToYYYYMMDD()), Filter.Less(4, now.ToHHMM()));

            var filter = Filter.And(Filter.Equals(0, responsibleRepIdString), Filter.Or(futureReminders, todayReminders));

            var reminders = services.FromInfoArea("ER")
                .Select(5)
                .Where(filter)
                .OrderDescendingBy(4010)
                .LimitTo(10)
                .Execute();

            var newestReminder = reminders.FirstOrDefault();

            if (newestReminder == null) return;

            writer.WriteElementStart("Reminders");
            writer.Write("reminderSubject", newestReminder.Get(5));
            newestReminder.Uid.Feed(writer);

            // The count comes from the limited query, so it is at most 10 rather than the full
            // number of matches.
            writer.Write("newRecords", reminders.Count);
            writer.Write("newRecordsMessage", Configuration.Texts.Current.TXT_CheckForNewRecords_Text_2);
            writer.WriteElementEnd();
        }
    }
}
