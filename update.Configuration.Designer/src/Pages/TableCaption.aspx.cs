/*
 * Loads one table caption, first by the numeric id query parameter and then by name in the
 * session's configuration hierarchy. It renders the caption as a model script variable, together
 * with the expands, expand parent relations and tree views that reference it by name. OnLoad sets
 * the field that WriteScripts reads, so WriteScripts must run after OnLoad, and it writes nothing
 * when no caption was found.
 */
using System;

using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Configuration.Designer.Channels;
using update.Lib.Web.Json;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using JsonWriter = update.Web.Base.Channels.FeedWriters.JsonWriter;

namespace update.Configuration.Designer.Pages
{
	public partial class TableCaption : DesignerPage
	{
		private TableCaptionDao _tableCaptionDao;

		private Entities.TableCaption _tableCaption;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_tableCaptionDao = CreateDao<TableCaptionDao>();

			var query = Request.QueryString;

			// A missing id yields -1, which skips the id lookup.
			var verticalId = query.GetInt32("id", -1);

			if (verticalId >= 0)
				_tableCaption = _tableCaptionDao.ReadById(verticalId);

			// The name lookup runs when the id was absent, negative or matched no row.
			if (_tableCaption == null)
			{
				string name = query["name"];

				if (!string.IsNullOrEmpty(name))
					_tableCaption = _tableCaptionDao.ReadByName(Session.ConfigurationHierarchy, name, false);
			}

			if (_tableCaption == null)
			{
				PageTitle = "Table Caption does not exist";
			}
			else
			{
				PageTitle = "Table Caption '" + _tableCaption.Name + "'";

				string changedUnitName = string.Empty;
				// Only a caption whose ConfigId equals the page's ConfigId gets a PackageContext;
				// a caption from another config leaves changedUnitName empty.
				if (_tableCaption.ConfigId == ConfigId)
				{
					changedUnitName = _tableCaption.Name;
				}

				_tableCaption.LastModifyTime = Channel.GetLastModifyTime(_tableCaption.Id, "TableCaption");
				// OverrideMissedChanges is cleared only when a last modify time was found.
				if (!string.IsNullOrEmpty(_tableCaption.LastModifyTime))
				{
					_tableCaption.OverrideMissedChanges = false;
				}

				if (!string.IsNullOrEmpty(changedUnitName))
				{
					PackageContext = new PackageContext
						{
							UnitType = UnitType.TableCaption,
							Name = changedUnitName,
							ConfigId = _tableCaption.ConfigId
						};
				}
			}
		}

		protected void WriteScripts()
		{
			if (_tableCaption == null)
				return;

			using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				var config = Session.ConfigurationHierarchy;

				writer.WriteElementStart("model");
				writer.Serialize("tableCaption", _tableCaption);

				writer.WriteElementStart("references");
				{
					var expandDao = CreateDao<ExpandDao>();
					writer.Serialize("expands", expandDao.FindByReferencedTableCaption(config, _tableCaption.Name));

					writer.Serialize("expandParentRelations", expandDao.FindByReferencedParentRelationTableCaption(config, _tableCaption.Name));

					var treeViewDao = CreateDao<TreeViewDao>();
					writer.Serialize("treeViews", treeViewDao.FindByReferencedTableCaption(config, _tableCaption.Name));
				}

				// The first end closes references, and the second closes model.
				writer.WriteElementEnd();
				writer.WriteElementEnd();
			}
		}
	}
}
