/*
 * Serves serial entry data over channels. Each method resolves a serial entry object by type
 * through SerialEntryTools and the channel's Services, then produces options, a list view, an
 * export or details from it. GetList and ExportList run the same IBuildListViewCommand and differ
 * only in where the resulting list view goes. GetList sends it as a ListFeed to the channel
 * writer. ExportList hands it to the web reporting service, which renders the report into the
 * output.
 */
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Crm.SerialEntry;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Crm.Contracts;
using update.Lib.Reflection;
using update.Web.Contracts.Services;
using update.Web.Extensions;
using update.Lib.Extensions;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;

namespace update.Web.Channels
{
    [ Channel ]
    public class SerialEntryChannel : Channel
    {
        [ ChannelMethod ]
        public SerialEntryOptions GetOptions(string name, LinkRecordUid link)
        {
            // A null name falls back to "Default", and the link is passed on unchanged.
            return SerialEntryTools.GetOptions(Services, name ?? "Default", link);
        }

        [ ChannelMethod ]
        public void GetList(IChannelWriter writer, BuildSerialEntryListViewOptions options)
        {
            var serialEntry = SerialEntryTools.GetSerialEntry(Services, options.SerialEntryType);

            // The command receives its options only through the Options property, so they are
            // assigned before Execute.
            var cmd = serialEntry.CreateCommand<IBuildListViewCommand>();
            cmd.Options = options;

            var listView = cmd.Execute();

            var feed = new ListFeed(Services, listView);
            feed.Feed(writer);
        }

        [ ChannelMethod ]
        public void ExportList(IOutput output, ExportSerialEntryOptions options)
        {
            var services = Services;
            var serialEntry = SerialEntryTools.GetSerialEntry(services, options.SerialEntryType);

            var cmd = serialEntry.CreateCommand<IBuildListViewCommand>();
            // ExportSerialEntryOptions derives from the list view options. The same object
            // therefore configures the list view command and also carries the Report used in the
            // request below.
            cmd.Options = options;

            var listView = cmd.Execute();

            var reportRequest = new ExecuteReportRequest<ListView>
            {
                Data = listView,
                Output = output,
                Report = options.Report
            };

            services.Get<IWebReportingService>().ExecuteReport(services, reportRequest);
        }

        [ ChannelMethod ]
        public object GetDetails ( string name, GetDetailsOptions options )
        {
            var serialEntry = SerialEntryTools.GetSerialEntry ( Services, options.SerialEntryType );
            // Link and any additional parameters are applied as properties on this serial entry
            // instance before GetDetails runs on it. The reflection step is skipped when
            // AdditionalParameters is null.
            serialEntry.Link = options.Link;

            var additionalParameters = options.AdditionalParameters;

            if ( additionalParameters != null )
                ReflectionTools.SetProperties ( serialEntry, additionalParameters );

            return serialEntry.GetDetails ( name, options );
        }

        #region STRUCT: ExportSerialEntryOptions

        [ System.CodeDom.Compiler.GeneratedCode ( "update.xsd.codegenerator.wcf", "8.0" ) ]
        public class ExportSerialEntryOptions : BuildSerialEntryListViewOptions
        {
            public CreateReportCommandRequest Report { get; set; }
        }

        #endregion
    }
}
