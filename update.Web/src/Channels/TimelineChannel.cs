using System;
using System.Xml.Serialization;
using update.Crm.Contracts;
using update.Crm.Contracts.Views;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Channels
{
    [Channel]
	public class TimelineChannel : Channel
	{
		[Serializable()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class GetTimelineListOptions : ListChannel.GetListOptions
        {
            [System.Xml.Serialization.XmlArrayItemAttribute("Item")]
            public RecordId[] RecordIds { get; set; }
        }

        [Serializable()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class ExportTimelineListOptions : GetTimelineListOptions
        {
            public update.Web.Contracts.Services.CreateReportCommandRequest Report { get; set; }
        }
        
        [ChannelMethod]
        public TimelineView GetItems(BuildTimelineViewOptions options)
        {
            var command = Services.Get<IViewService>().CreateCommand<IBuildTimelineViewCommand>();
            command.Options = options;

            return command.Execute();
        }

        [ChannelMethod]
        public TimelineViewItem GetItem(RecordUid uid, BuildTimelineViewOptions options)
        {
            var command = Services.Get<IViewService>().CreateCommand<IBuildTimelineViewCommand>();
            command.Options = options;
            command.Uid = uid;
            command.Execute();
            return command.Results.Items.Count > 0 ? command.Results.Items[0] : null;
        }
	}
}
