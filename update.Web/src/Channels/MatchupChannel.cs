using System.CodeDom.Compiler;

using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Extensions;

namespace update.Web.Channels
{
    [Channel]
    public class MatchupChannel : Channel
    {
        #region Channel Methods

        [ChannelMethod]
        public void FindMatches(IChannelWriter writer, FindMatchesOptions options)
        {
            var services = this.Services;
            var cmd = services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
            cmd.Options = options;
            cmd.PreExecute += delegate(object sender, ListViewEventArgs args) { this.OnListViewPreExecute(args, options); };
            cmd.Execute();

            var feed = new ListFeed(services, cmd.Results);
            feed.Feed(writer);
        }

        [ChannelMethod]
        public void Execute(IChannelWriter writer, ExecuteMatchupOptions options)
        {
            var result = this.Services.Get<IMatchupService>().Execute(options);

            if (result != null && result.BusinessObject != null)
            {
                result.BusinessObject.Feed(writer);
            }
        }

        #endregion // Channel Methods

        #region Private Methods

        private void OnListViewPreExecute(ListViewEventArgs args, FindMatchesOptions options)
        {
            var matchupService = this.Context.Services.Get<IMatchupService>();

            var findMatchesOptions = new Crm.Contracts.Services.FindMatchesOptions
            {
                ProviderName = options.ProviderName,
                FieldGroupName = options.FieldGroupName,
                InfoAreaId = options.InfoAreaId,
                SkipRows = options.SkipRows,
                MaxRows = options.MaxRows,
                Filters = options.Filters,
            };

            if (options.Link != null)
            {
                findMatchesOptions.Links = new[]
                {
                    new LinkRecordUid(options.Link.InfoAreaId, options.Link.RecordId, options.Link.LinkId)
                };
            }

            var result = matchupService.FindMatches(findMatchesOptions);
            args.Results = result.List;
        }

        #endregion // Private Methods

        #region Other Objects

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class FindMatchesOptions : BuildListViewOptions
        {
            public string ProviderName { get; set; }
        }

        #endregion // Other Objects
    }
}
