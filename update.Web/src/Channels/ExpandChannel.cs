using System;
using System.CodeDom.Compiler;

using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Crm.Core.Contracts;
using update.Crm.BusinessObjects;
using update.Lib.Contracts;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Channels;
using update.Web.Channels.Feeds;
using update.Crm.Services;
using update.Web.Contracts.Services;
using update.Web.Extensions;


namespace update.Web.Channels {
    [ChannelAttribute()]
    public class ExpandChannel : Channel {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class ExpandGetOptions : global::update.Crm.Contracts.Views.BuildExpandViewOptions {

            public bool IncludeFieldControl { get; set; }
            public string CurrentFieldGroupName { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class ExpandExportOptions : ExpandGetOptions { 
            public global::update.Web.Contracts.Services.CreateReportCommandRequest Report { get; set; }
        }

        [ChannelMethodAttribute()]
        public void Get(IChannelWriter writer, ExpandGetOptions options) {
            if ((options == null)) {
                throw new ArgumentNullException("options");
            }
            IBuildExpandViewCommand command = this.CreateCommand(options);
            command.Execute();
            new ExpandFeed(this.Services, command.Results) {
                RecordUid = options.Uid,
                IncludeFieldControl = options.IncludeFieldControl,
                CurrentFieldGroupName = options.CurrentFieldGroupName
            }.Feed(writer);
        }

        [ChannelMethodAttribute()]
        public void Export(IOutput output, ExpandExportOptions options) {
            if ((options == null)) {
                throw new ArgumentNullException("options");
            }
            ExpandView result = this.CreateCommand(options).Execute();
            IServiceLocator services = this.Services;
            ExecuteReportRequest<ExpandView> request = new ExecuteReportRequest<ExpandView> {
                Data = result,
                Output = output,
                Report = options.Report
            };
            services.Get<IWebReportingService>().ExecuteReport<ExpandView>(services, request);
        }

        [ChannelMethodAttribute()]
        public void GetBreadCrumbTrail(IChannelWriter writer, RecordUid uid, string expandName) {
            IBuildExpandViewCommand command = this.Services.Get<IViewService>().CreateCommand<IBuildExpandViewCommand>();
            command.Options = new BuildExpandViewOptions {
                ExpandName = expandName,
                Uid = uid,
                IncludeValues = false,
                IncludeParentLinks = false,
                IncludeTableCaption = false,
                IncludeConditionalRights = false,
                IncludeTriggers = false,
                IncludeBreadCrumbTrail = true,
            };
            command.Execute();
            var feed = new ExpandFeed(this.Services, command.Results);
            feed.FeedBreadCrumbs(writer);
        }

        [ChannelMethodAttribute()]
        public void GetParentLinks(IChannelWriter writer, RecordUid uid, string expandName) {
            IBuildExpandViewCommand command = this.Services.Get<IViewService>().CreateCommand<IBuildExpandViewCommand>();
            command.Options = new BuildExpandViewOptions {
                ExpandName = expandName,
                Uid = uid,
                IncludeValueExtras = false,
                IncludeBreadCrumbTrail = false,
                IncludeValues = false,
                IncludeConditionalRights = false,
                IncludeTriggers = false,
                IncludeParentLinks = true
            };
            command.Execute();
            var feed = new ExpandFeed(this.Services, command.Results);
            feed.FeedParentLinks(writer);
        }

        private IBuildExpandViewCommand CreateCommand(BuildExpandViewOptions options) {
            IBuildExpandViewCommand command = this.Services.Get<IViewService>().CreateCommand<IBuildExpandViewCommand>();
            command.Options = options;
            return command;
        }
    }
}
