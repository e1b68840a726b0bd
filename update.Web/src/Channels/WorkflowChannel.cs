using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Web;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Lib;
using update.Crm.Contracts.Views;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Export;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Contracts.Services;
using update.Web.Extensions;
using update.Web.Lib;

namespace update.Web.Channels
{
    /// <summary>
    /// Provides workflow channel methods.
    /// </summary>
    [Channel]
    public sealed class WorkflowChannel : Channel
    {
        /// <summary>
        /// Executes the specified workflow.
        /// </summary>
        /// <param name="writer">The channel writer.</param>
        /// <param name="request">The workflow execution request.</param>
        [ChannelMethod]
        public void Execute(IChannelWriter writer, update.Crm.Contracts.Services.ExecuteWorkflowRequest request)
        {
            var svc = Services.Get<IWorkflowsService>();
            var response = svc.Execute(request, () => !HttpContext.Current.Response.IsClientConnected);
            if (response == null) return;
            response.Feed(writer, null);
        }

        /// <summary>
        /// Gets the workflow list.
        /// </summary>
        [ChannelMethod]
        public void GetList(IChannelWriter writer, BuildWorkflowListViewOptions options)
        {
            if (options == null) throw new System.ArgumentNullException("options");

            ListView list = CreateList(options);
            var feed = new ListFeed(Services, list);
            feed.Feed(writer);
        }

        /// <summary>
        /// Exports the workflow list.
        /// </summary>
        [ChannelMethod]
        public void ExportList(IOutput output, ExecuteWorkflowExportListRequest options)
        {
            if (options == null) throw new ArgumentNullException("options");

            ListView list = CreateList(options);

            var svc = Services.Get<IWebReportingService>();
            var request = new ExecuteReportRequest<ListView>
                {
                    Data = list,
                    Output = output,
                    Report = options.Report
                };
            svc.ExecuteReport(Services, request);
        }

        private ListView CreateList(BuildWorkflowListViewOptions options)
        {
            options.Workflow.Parameters = (options.Workflow.Parameters ?? new ExecuteParameter[0])
                .Concat(options.Parameters.BuildParameters())
                .ToArray();
            return new BuildWorkflowListViewCommand(Services)
                {
                    Options = options,
                    IsAbortedPredicate = () => !HttpContext.Current.Response.IsClientConnected,
                }.Execute();
        }

        /// <summary>
        /// Provides request data for workflow export list execution.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteWorkflowExportListRequest : BuildWorkflowListViewOptions
        {
            /// <summary>Gets or sets the Report parameters.</summary>
            public CreateReportCommandRequest Report { get; set; }
        }
    }
}
