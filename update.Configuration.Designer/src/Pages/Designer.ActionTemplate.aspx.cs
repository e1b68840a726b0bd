/*
 * Builds the editor page for one action template: OnLoad sets the page title from the query
 * string, and WriteScripts emits a JSON "model" with the template, the available flags and the
 * argument types, or only an id of -1 when none is requested.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using update.Configuration.Dao;
using update.Configuration.Designer.Channels;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages {
	public class ActionTemplate : DesignerPage {
		protected override void OnLoad ( System.EventArgs e ) {
			base.OnLoad (e);

			// Double quotes in the name are backslash-escaped, so a name like a"b becomes a\"b in
			// the title.
			string name = Request.QueryString.GetString ("name", string.Empty).Replace ("\"", "\\\"");
			this.PageTitle = "Action Template '" + name + "'";
		}

		protected void WriteScripts () {
			using (JsonWriter writer = new JsonWriter (Response.Output) { EmitRootAsVar = true }) {
				int id = Request.QueryString.GetInt32 ("id", -1);
				writer.WriteElementStart ("model");
				// With no id in the query string, the model carries only id -1 and no database
				// work is done.
				if (id == -1) {
					writer.Write ("id", id);
					writer.WriteElementEnd ();
					return;
				}
				ActionTemplateDao dao = this.CreateDao<ActionTemplateDao> ();
				Entities.ActionTemplate entity = dao.ReadById (id);
				IEntityCollection<ActionTemplateFlag> flags = dao.FindFlags ();
				IEntityCollection<ActionTemplateArgumentType> argumentTypes = dao.FindArgumentTypes ();
				// ReadById may return null for an unknown id; the timestamp is only attached to a
				// found entity, and the serializers still run.
				if (entity != null) {
					// The entity's last-modify time is taken from the channel store under the
					// "ActionTemplate" unit type rather than from the row itself.
					entity.LastModifyTime = Channels.Channel.GetLastModifyTime (entity.Id, "ActionTemplate");
					entity.OverrideMissedChanges = false;
				}
				ChannelTools.Serialize (writer, "entity", entity, null);
				ChannelTools.Serialize (writer, "flags", flags, null);
				ChannelTools.Serialize (writer, "argumentTypes", argumentTypes, null);
				writer.WriteElementEnd ();
			}
		}
	}
}
