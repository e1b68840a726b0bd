/*
 * Finds query results run by the server for the current user since the last poll and writes one
 * notifier per distinct query result record, each with its record ID and a table caption. Poll
 * time handling is shared with NewMessagesJob through PolledWebJob. The query starts at MD, links
 * TD and then Q1, and the table caption builder adds the columns it needs to that same command.
 * Each caption is then built from a result row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using update.Server.Web.Jobs;
using update.Crm.BusinessObjects;

namespace update.Web.Jobs
{
    [Export(Name = "PolledJobs/QueryResults")]
    internal class NewQueryResultsJob : PolledWebJob, IPolledJob
    {
        protected override string LastPollSettingPath
        {
            get { return "Web/Jobs/LastPoll/NewQueryResults"; }
        }

        public void Execute(IServiceLocator services, IChannelWriter writer, System.DateTime? lastKnownPollTime)
        {
            var lastPoll = GetLastAndSaveCurrentPollTime(services, lastKnownPollTime);
            var session = services.Get<ICrmBaseSession>();

            // All three info areas must have the lowest bit of Rights set; otherwise nothing is
            // written, although the poll time has already been saved.
            var mdIA = session.DatabaseSchema["MD"];
            if (((int)mdIA.Rights & 0x1) == 0)
                return;

            var q1IA = session.DatabaseSchema["Q1"];
            if (((int)q1IA.Rights & 0x1) == 0)
                return;

            var tdIA = session.DatabaseSchema["TD"];
            if (((int)tdIA.Rights & 0x1) == 0)
                return;

            var usrReadOnly = RepTools.FormatId(session.User.RepId);

            var sameDay = Filter.Greater(4010, DateTools.ToYYYYMMDD(lastPoll));
            var timeForSameDay = Filter.And
                (
                Filter.Equals(4010, DateTools.ToYYYYMMDD(lastPoll)),
                Filter.GreaterEqual(4015, DateTools.ToHHMMSSFFF(lastPoll))
                );

            // Besides the user and time conditions shared with NewMessagesJob, field 3 must equal
            // "#" followed by the integer value of ExecuteByServer, formatted in the invariant
            // culture.
            var filter = Filter.And
                (
                Filter.Equals(0, usrReadOnly),
                Filter.Equals(3, String.Format(CultureInfo.InvariantCulture, "#{0}", (int)QueryResult.MessageType.ExecuteByServer)),
                Filter.Or(sameDay, timeForSameDay)
                );

            var queryCommand = new QueryCommand();
            // Rows are sorted by field 4010 from highest to lowest, and only TD records whose
            // field 4 matches the Standard type, in the same "#" form, link through to Q1.
            queryCommand.Statement
                .From("MD").As("Root")
                .Where(filter)
                .OrderDescendingBy(4010)
                .With("TD")
                .Where(Filter.Equals(4, String.Format(CultureInfo.InvariantCulture, "#{0}", (int)QueryResult.Type.Standard)))
                .With("Q1")
                .As("QueryResult");
            ITableCaptionBuilder builder = services.Get<ITableCaptionService>().CreateBuilder("Q1");
            builder.ExtendQuery(queryCommand, "QueryResult");

            // The 100-row cap counts linked rows, so fewer than 100 distinct query results may
            // come out.
            queryCommand.MaxRows = 100;
            IQueryResultSet results = queryCommand.Execute(services);

            if (results.IsEmpty())
                return;

            // Several rows can point to the same Q1 record; the dictionary keeps only the first,
            // which under the descending sort is the one with the highest field 4010.
            var queryResultIDs = new Dictionary<RecordId, bool>();
            int queryResultIndex = results.Columns.ToColumnIndex("QueryResult");
            writer.WriteElementStart("QueryResults");
            writer.WriteArrayStart("items");
            foreach (var row in results.Rows)
            {
                var queryResult = row[queryResultIndex];
                if (!queryResultIDs.ContainsKey(queryResult.Uid.RecordId))
                {
                    queryResultIDs[queryResult.Uid.RecordId] = true;
                    var captionText = builder.BuildText(results, row);
                    writer.WriteElementStart("newQueryResultNotifier");
                    writer.Write("recordId", queryResult.Uid.RecordId.ToString());
                    writer.Write("tableCaption", captionText);
                    writer.WriteElementEnd();
                }
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }
    }
}
