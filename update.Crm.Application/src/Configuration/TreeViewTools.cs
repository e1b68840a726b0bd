using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Configuration
{
	public static class TreeViewTools
	{
		/// <summary>
		/// The tree view for a record when the configuration holds none of the asked name: the tree view named after
		/// the record's info area, else a tree of the record's info area alone.
		/// </summary>
		public static TreeView GetTreeViewConfiguration(IServiceLocator services, RecordUid uid, string treeViewName)
		{
			var treeView = services.Get<IConfigurationSession>().GetUnit<TreeView>(uid.InfoAreaId);
			return treeView ?? new TreeView
			{
				Name = treeViewName,
				InfoAreaId = uid.InfoAreaId,
				Nodes = new[] { new TreeViewNode { Id = 1, InfoAreaId = uid.InfoAreaId } }
			};
		}
	}
}
