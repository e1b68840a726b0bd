using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Views;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels;
using update.Web.Channels.Feeds;
using update.Web.Extensions;

namespace update.Web.Bb.Channels
{
	[Channel(Name = "ServiceManagementChannel.Bb")]
	public class ServiceManagementChannel : Channel
	{
		[ChannelMethod]
		public void GetServiceContractsFor(IChannelWriter writer, GetServiceContractsForOptions options)
		{
			var services = Services;

			var uid = options.Uid;
			IBuildListViewCommand viewCommand = services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
			viewCommand.Options = new() { FieldGroupName = "WR" };
			viewCommand.PreExecute += (sender, args) => OnListViewPreExecute(uid, args);

			ListView listView = viewCommand.Execute();

			new ListFeed(services, listView).Feed(writer);
		}

		[ChannelMethod]
		public void HasServiceContract(IChannelWriter writer, RecordUid uid)
		{
			if (uid.InfoAreaId == "KM")
			{
				uid = Services.GetInfoAreaService("KM").GetLinkedRecord(uid.RecordId, "$GenericLink");
			}

			if (!uid.IsValid)
			{
				return;
			}

			uid.Feed(writer, "productUid");

			string links = LinkTools.FormatLinkName("WP") + "," + LinkTools.FormatLinkName("WR");
			RecordUid serviceContractUid = Services.GetInfoAreaService(uid.InfoAreaId).GetLinkedRecord(uid.RecordId, links);

			if (serviceContractUid.IsValid)
			{
				serviceContractUid.Feed(writer, "contractUid");
			}
		}

		private void OnListViewPreExecute(RecordUid uid, ListViewEventArgs args)
		{
			var services = Services;

			IEnumerable<int> queryFieldIds = args.Results.Query.Statement.OutputFields.Select(of => of.FieldId);

			var contractUids = services.GetInfoAreaService("WP").Find(uid.AsLink());
			HashSet<RecordId> uniqueContracts = new();
			string wrLink = LinkTools.FormatLinkName("WR");

			QueryResultSet v = new QueryResultSet(args.Results.Query.Statement);

			foreach (var workProcessUid in contractUids)
			{
				var contract = workProcessUid.GetLinkedBusinessObject(wrLink);
				if (uniqueContracts.Contains(contract.Uid.RecordId))
				{
					continue;
				}

				contract = contract.InfoArea.Read(contract.Uid.RecordId, queryFieldIds);
				if (contract is null)
				{ 
					continue;
				}

				uniqueContracts.Add(contract.Uid.RecordId);

				v.Rows.Add(new[] { contract });
			}

			args.Results.ResultSet = v;
		}

		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetServiceContractsForOptions
		{
			public RecordUid Uid { get; set; }
		}
	}
}
