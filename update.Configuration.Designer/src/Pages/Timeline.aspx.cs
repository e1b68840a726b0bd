/*
 * Loads a timeline by the id request parameter, records its last modify time and package context,
 * and writes it as entity inside a model script variable. An id that matches no timeline throws
 * ArgumentException, so the page never renders without an entity.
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
	public partial class Timeline : DesignerPage
	{
		private Entities.Timeline _entity;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			int id = Request.Params.GetInt32("id");

			var dao = CreateDao<TimelineDao>();
			_entity = dao.ReadById(id);
			
            if (_entity == null)
			{
				throw new ArgumentException("Invalid timeline id.");
			}

			PageTitle = "Timeline '" + _entity.Name + "'";

			_entity.LastModifyTime = Channel.GetLastModifyTime(id, "Timeline");
			// Unlike the table caption page, the override flag is cleared and the PackageContext
			// is set regardless of config or of whether a modify time exists.
			_entity.OverrideMissedChanges = false;

			PackageContext = new PackageContext
			{
				UnitType = UnitType.Timeline,
				Name = _entity.Name,
				ConfigId = _entity.ConfigId
			};
		}

		protected void WriteScripts()
		{
			using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				writer.WriteElementStart("model");
				writer.Serialize("entity", _entity);
				writer.WriteElementEnd();
			}
		}
	}
}
