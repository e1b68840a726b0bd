using System;
using System.Linq;
using System.Xml.Serialization;
using update.Configuration;
using update.Crm.Base.Queries;
using update.Crm.Configuration;
using update.Crm.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Views;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib.Contracts.Export;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Lib.Extensions;
using update.Web.Contracts.Services;
using update.Crm.Contracts.Data;

namespace update.Web.Channels
{
    [Channel]
    public class RecordIdListChannel : Channel
    {
        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetRecordIdListOptions : BuildListViewOptions
        {
            [XmlArrayItem("Item")]
            public RecordId[] RecordIds { get; set; }

            public Int32[] FieldIds { get; set; }
        }

        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExportRecordIdListOptions : GetRecordIdListOptions
        {
            public update.Web.Contracts.Services.CreateReportCommandRequest Report { get; set; }
        }

        [ChannelMethod]
        public void Get(IChannelWriter writer, GetRecordIdListOptions options)
        {
            ListView results = CreateList(options);
            var feed = new ListFeed(Services, results);
            feed.Feed(writer);
        }

        [ChannelMethod]
        public void Export(IOutput output, ExportRecordIdListOptions options)
        {
            ListView results = CreateList(options);
            var services = Services;
            var request = new ExecuteReportRequest<ListView>()
            {
                Data = results,
                Output = output,
                Report = options.Report
            };
            services.Get<IWebReportingService>().ExecuteReport(services, request);
        }

        #region Helpers

        private ListView CreateList(GetRecordIdListOptions options)
        {
            RecordId[] recordIds = options.RecordIds;

            IQueryCommand query;
            ListView result;
            if (options.FieldIds != null)
            {
                query = new QueryCommand();
                query.Statement.From(options.InfoAreaId);
                query.Statement.OutputFields.Add(options.InfoAreaId, options.FieldIds);

                // The fields asked for are the list's fields, so the records are read with them.
                var fields = options.FieldIds.Select(fieldId => new update.Configuration.Contracts.FieldInfo { Alias = options.InfoAreaId, InfoAreaId = options.InfoAreaId, FieldId = fieldId });
                result = new ListView()
                {
                    Query = query,
                    SkipRows = options.SkipRows,
                    InfoAreaId = options.InfoAreaId,
                    FieldControl = new update.Configuration.Contracts.FieldControl { Panels = new[] { new update.Configuration.Contracts.FieldPanel { Fields = fields.ToArray() } } }
                };
            }
            else
            {
                var command = Services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
                command.Options = options;
                command.PreExecute += (sender, args) =>
                    args.ControlFlow = EventControlFlow.DoNotInvokeOtherHandlers;
                result = command.Execute();
                query = result.Query;
            }

            IQueryResultSet resultSet = null;
            if (recordIds != null)
            {
                var templates = result.FieldControl.CreateBusinessObjectTemplates(Services);
                if (templates.Count > 0)
                {
                    var array = new RecordId[templates.Count][];
                    array[0] = recordIds;
                    for (int l = 1; l < templates.Count; l++)
                        array[l] = new RecordId[0];

                    var readCommand = new update.Crm.Data.ReadManyCommand(Services)
                    {
                        Templates = templates,
                        RecordIds = array,
                        CatalogValueEncoding = options.CatalogValueEncoding,
                        VirtualInfoAreaReadMode = options.VirtualInfoAreaReadMode
                    };

                    var businessObjects = readCommand.Execute();
                    resultSet = Crm.Base.Queries.QueryTools.CreateResultsSet(query, businessObjects);
                }
            }

            result.MoreRowsExist = false;
            result.ResultSet = resultSet ?? new QueryResultSet(query.Statement);
            result.NumberOfRows = result.ResultSet.Rows.Count;
            return result;
        }

        #endregion
    }
}
