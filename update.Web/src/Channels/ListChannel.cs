using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Units;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Threading;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Extensions;
using update.Web.Lib;
using update.Lib.Extensions;
using update.Crm.Contracts.Services;
using update.Crm.Services;
using update.Lib;
using update.Configuration.Web.Extensions;
using update.Web.Contracts.Services;
using update.Configuration.Extensions;
using System.Xml.Serialization;

namespace update.Web.Channels
{
    [Channel]
    public class ListChannel : Channel
    {
        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetListOptions : BuildListViewOptions
        {
        }

        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExportListOptions : GetListOptions
        {
            public ExportListOptions()
			{
                OutputType = ViewOutputType.List;
			}
			
			public update.Web.Contracts.Services.CreateReportCommandRequest Report { get; set; }
        }

        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetListConfigurationOptions
        {
            public GetListConfigurationOptions()
            {
                FieldControlType = FieldControlType.List;
                IncludeLinkedInfoAreas = true;
            }

            public String FieldGroupName { get; set; }
            public FieldControlType FieldControlType { get; set; }
            public Boolean IncludeLinkedInfoAreas { get; set; }
            public QueryAssociationMode AssociationMode { get; set; }
        }

        [ChannelMethod]
        public void Get(IChannelWriter writer, BuildListViewOptions options)
        {
            if (options == null) throw new ArgumentNullException("options");

            var services = Context.Services;
            var command = services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
            command.Options = options;

            var results = command.Execute();
            var feed = new ListFeed(services, results);
            feed.Feed(writer);
        }

        [ChannelMethod]
        public void Export(IOutput output, ExportListOptions options)
        {
            if (options == null) throw new ArgumentNullException("options");

            var services = Context.Services;
            var command = services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
            command.Options = options;

            var results = command.Execute();

            var request = new ExecuteReportRequest<ListView>()
            {
                Data = results,
                Output = output,
                Report = options.Report
            };
            services.Get<IWebReportingService>().ExecuteReport(services, request);
        }

        [ChannelMethod]
        public void BuildQuery(IChannelWriter writer, BuildListViewOptions options)
        {
            var query = GetQuery(options);
            if (query != null) query.Feed(Services, writer, "query");
        }

        [ChannelMethod]
        public void GetTotalNumberOfRows(IChannelWriter writer, BuildListViewOptions options)
        {
            var query = GetQuery(options);
            if (query == null)
                return; 

            var pService = Services.Get<IProcessService>();
            var operation = query.ExecuteCountAsync(Services);
            var executeProcess = pService.AsProcess(operation);
            executeProcess.Tag = new ExecuteAsyncTag
            {
                Complete = (w) => QueryChannel.Feed(w, executeProcess.AsyncOperation.Result)
            };

            bool completed = operation.Wait(TimeSpan.FromMilliseconds(options.Timeout));
            HttpContext context = HttpContext.Current;
            if ((context != null) && !context.Response.IsClientConnected)
                return;

            AsyncProcessChannel.FeedAsyncResult(Services, writer, executeProcess.Id, !completed);
        }

        [ChannelMethod]
        public void GetListConfiguration(IChannelWriter writer, GetListConfigurationOptions options)
        {
            bool isReadOnly = ConfigurationSession.Configuration.IsReadOnly;
            writer.Write("isReadOnly", isReadOnly);

            var fieldGroupName = options.FieldGroupName;
            var fieldControl = ConfigurationSession.GetUnit<FieldControl>(fieldGroupName, options.FieldControlType.ToString());
            if (fieldControl == null)
                return;

            AssociationModeTools.ApplyToFieldControl(fieldControl, options.AssociationMode);

            string infoAreaId = fieldControl.InfoAreaId;

            fieldControl.Feed(writer, "fieldControl", EditModes.Any);

            if (options.IncludeLinkedInfoAreas)
            {
                var linkedInfoAreaCollection = LinkedInfoAreaCollection.Build(Services, infoAreaId) ??
                    LinkedInfoAreaCollection.BuildSelfLink(Services, infoAreaId);
                linkedInfoAreaCollection.Feed(writer);
            }
        }

        #region Helpers

        private update.Crm.Contracts.Data.IQueryCommand GetQuery(BuildListViewOptions options)
        {
            if (options == null) throw new ArgumentNullException("options");

            var command = Services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
            command.Options = options;
            command.PreExecute += (sender, args) =>
                args.ControlFlow = EventControlFlow.DoNotInvokeOtherHandlers;
            return command.Execute().Query;
        }

        #endregion
    }
}
