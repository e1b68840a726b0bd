/*
 * Loads a tree view and its nodes from the id query parameter and renders them as a _model script
 * variable. Alongside it go name-sorted, de-duplicated lists of filters, menubar menu items,
 * search-and-lists, forms, expands and table captions from the session's configuration hierarchy.
 * OnLoad fills the field that WriteScript serializes. It sets a PackageContext only for a tree
 * view from the page's own ConfigId.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Designer.Channels;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Configuration.Contracts;
using TreeViewNode = update.Configuration.Entities.TreeViewNode;

namespace update.Configuration.Designer.Pages
{
	public partial class TreeView : DesignerPage
	{
		private Entities.TreeView _treeView;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			TreeViewDao dao = CreateDao<TreeViewDao>();

			// int.Parse throws when id is absent or not a whole number, so the page needs a valid
			// id.
			int id = int.Parse(Request.QueryString.Get("id"), CultureInfo.CurrentCulture);

			_treeView = dao.ReadById(id);

            IEntityCollection<TreeViewNode> nodes = dao.ReadNodesById(id);

			// The nodes are read separately and attached here so that the serialized tree view
			// includes them.
			_treeView.Nodes = nodes;

			string changedUnitName = string.Empty;
			if (_treeView.ConfigId == ConfigId)
			{
				changedUnitName = _treeView.Name;
			}

			_treeView.LastModifyTime = Channel.GetLastModifyTime(_treeView.Id, "TreeView");
			if (!string.IsNullOrEmpty(_treeView.LastModifyTime))
			{
				_treeView.OverrideMissedChanges = false;
			}

			// An empty changedUnitName means the tree view belongs to another config, so
			// PackageContext is left unchanged.
			if (!string.IsNullOrEmpty(changedUnitName))
			{
				PackageContext = new PackageContext
					{
						UnitType = UnitType.TreeView,
						Name = changedUnitName,
						ConfigId = _treeView.ConfigId
					};
			}
		}

		protected void WriteScript()
		{
			using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				writer.WriteElementStart("_model");
				{
					writer.Serialize("treeView", _treeView);
					var filters = CreateDao<FilterDao>().Find(Session.ConfigurationHierarchy);
					writer.Serialize("filters", DistinctByName(filters));

					var menus = CreateDao<MenuItemDao>().FindDistinctByType(Session.ConfigurationHierarchy, MenuItemType.Menubar);
					writer.Serialize("menus", DistinctByName(menus));

					var searchAndLists = CreateDao<SearchAndListDao>().Find(Session.ConfigurationHierarchy);
					writer.Serialize("searchAndLists", DistinctByName(searchAndLists));

					var forms = CreateDao<FormDao>().Find(Session.ConfigurationHierarchy);
					writer.Serialize("forms", DistinctByName(forms));

					var expands = CreateDao<ExpandDao>().Find(Session.ConfigurationHierarchy);
					writer.Serialize("expands", DistinctByName(expands));

					var captions = CreateDao<TableCaptionDao>().Find(Session.ConfigurationHierarchy);
					writer.Serialize("tableCaptions", DistinctByName(captions));
				}
				writer.WriteElementEnd();
			}
		}

		/// <summary>
		/// Keeps the first item of each name in input order, then sorts by name. For example, items
		/// B1, A, B2 yield A, B1.
		/// </summary>
		private static IEnumerable<EntityBase> DistinctByName(IEnumerable<EntityBase> items)
		{
			var unique = items.GroupBy(i => i.Name).Select(i => i.First());
			return unique.OrderBy(i => i.Name);
		}
	}
}
