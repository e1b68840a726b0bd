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
    [Export(Name = "PolledJobs/Todos")]
    class NewTodosJob : PolledWebJob, IPolledJob
    {
        protected override string LastPollSettingPath => "Web/Jobs/LastPoll/NewTodosJob";

        public void Execute(IServiceLocator services, IChannelWriter writer, DateTime? lastKnownPollTime)
        {
            // Runs before the rights check, so it happens on every execution, including early
            // returns.
            DateTime lastPollTime = GetLastAndSaveCurrentPollTime(services, lastKnownPollTime);

            var session = services.Get<ICrmBaseSession>();

            IInfoAreaSchema todoInfoArea = session.DatabaseSchema["TD"];

            if (((int)todoInfoArea.Rights & 1) == 0) return;

            var responsibleRepIdString = RepTools.FormatId(session.User.RepId);

            var isAfterDate = Filter.Greater(4010, lastPollTime.ToYYYYMMDD());
            var isStillToday = Filter.And(Filter.Equals(4010, lastPollTime.ToYYYYMMDD()), Filter.GreaterEqual(4015, lastPollTime.ToHHMMSSFFF()));

            var lastChangedAfterDate = Filter.Or(isAfterDate, isStillToday);

            // All three conditions must hold. The time window matches a later date in field 4010,
            // or the same date with field 4015 at or after the last poll's time.
            var filter = Filter.And(Filter.Equals(0, responsibleRepIdString), Filter.Equals(18, Filter.CatalogValue(0)), lastChangedAfterDate);

            var todos = services.FromInfoArea("TD")
                .Select(4, 18, 34, 4010, 4015)
                .Where(filter)
                .OrderDescendingBy(4010)
                .LimitTo(10)
                .Execute();

            var newestTodo = todos.FirstOrDefault();

            if (newestTodo == null) return;

            writer.WriteElementStart("Todos");
            writer.Write("todoType", newestTodo.Get(4));
            writer.Write("todoStatus", newestTodo.Get(18));
            newestTodo.Uid.Feed(writer);

            string todoText = newestTodo.Get(34);

            // Text longer than 75 characters is cut to 72 plus "...", so an 80-character text is
            // written as 75 characters. A text of exactly 75 characters is written unchanged.
            if (todoText.Length > 75)
            {
                writer.Write("todoText", todoText.Substring(0, 72) + "...");
            }
            else
            {
                writer.Write("todoText", todoText);
            }
            // At most 10, the query limit, not the total number of matches.
            writer.Write("newRecords", todos.Count);
            writer.Write("newRecordsMessage", Configuration.Texts.Current.TXT_CheckForNewRecords_Text_3);
            writer.WriteElementEnd();
        }
    }
}
