/*
 * Reports the newest task assigned to the signed-in rep that changed since the last poll. Execute
 * first resolves the poll time through the base class. It then returns without output when bit 0
 * of the "A1" rights is clear. Otherwise it builds an assignment filter and a change-time filter,
 * fetches at most two records newest first, and writes a "Tasks" element from the first.
 */
using System;
using System.Linq;
using update.Crm.Contracts.Schema;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using update.Server.Web.Jobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Configuration;

namespace update.Web.Jobs
{
    [Export(Name = "PolledJobs/Tasks")]
    class NewTasksJob : PolledWebJob, IPolledJob
    {
        protected override string LastPollSettingPath => "Web/Jobs/LastPoll/NewTasksJob";

        public void Execute(IServiceLocator services, IChannelWriter writer, DateTime? lastKnownPollTime)
        {
            // Called before the rights check, so it runs even when the job returns early.
            DateTime lastPollTime = GetLastAndSaveCurrentPollTime(services, lastKnownPollTime);

            var session = services.Get<ICrmBaseSession>();

            IInfoAreaSchema queueInfoArea = session.DatabaseSchema["A1"];

            if (((int)queueInfoArea.Rights & 1) == 0) return;

            var ownRepId = session.User.RepId;

            var ownRepIdFilter = Filter.Equals(4, ownRepId);
            var coWorkerFilter = Filter.Equals(37, "*" + ownRepId + "*");
            var isAssignedToRep = Filter.Or(ownRepIdFilter, coWorkerFilter);
            // A record matches when field 4 holds the rep id or field 37 equals the id wrapped in
            // asterisks, and field 10 is not the rep's own id. Unlike the other jobs, this uses
            // the raw RepId rather than RepTools.FormatId.
            isAssignedToRep = Filter.And(isAssignedToRep, Filter.NotEquals(10, ownRepId));

            var isAfterDate = Filter.Greater(4010, lastPollTime.ToYYYYMMDD());
            // GreaterEqual keeps a record stamped exactly at the last poll. With a last poll at
            // 09:15:00.250 on the same day, 09:15:00.250 matches and 09:14:59.999 does not.
            var isStillToday = Filter.And(Filter.Equals(4010, lastPollTime.ToYYYYMMDD()), Filter.GreaterEqual(4015, lastPollTime.ToHHMMSSFFF()));

            var lastChangedAfterDate = Filter.Or(isAfterDate, isStillToday);

            var filter = Filter.And(isAssignedToRep, lastChangedAfterDate);

            var tasks = services.FromInfoArea("A1")
                .Select(58)
                .Where(filter)
                .OrderDescendingBy(4010)
                .LimitTo(2)
                .Execute();

            var newestTask = tasks.FirstOrDefault();
            if (newestTask == null) return;

            writer.WriteElementStart("Tasks");
            writer.Write("tasksSubject", newestTask.Get(58));
            newestTask.Uid.Feed(writer);

            // Because of LimitTo(2), this is 1 or 2 here.
            writer.Write("newRecords", tasks.Count);
            writer.Write("newRecordsMessage", Configuration.Texts.Current.TXT_CheckForNewRecords_Text_4);
            writer.WriteElementEnd();
        }
    }
}
