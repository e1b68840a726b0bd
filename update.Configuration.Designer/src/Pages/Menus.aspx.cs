/*
 * Emits the menu model for the designer page as one JSON variable. WriteScripts loads the distinct
 * menu items of four types over the session's configuration hierarchy, and WriteMenus writes each
 * type as a named array of objects. Each object also carries an editable flag comparing the item's
 * config with the page's ConfigId.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;
using MenuItem = update.Configuration.Entities.MenuItem;

namespace update.Configuration.Designer.Pages
{
    using System;

    public partial class Menus : DesignerPage
    {
        protected void WriteScripts()
        {
            var w = new JsonWriter(Response.Output);
            w.EmitRootAsVar = true;
            using (w)
            {
                w.WriteElementStart("model");

                var dao = CreateDao<MenuItemDao>();
                IEntityCollection<MenuItem> menus;

                // Each call queries one menu type; the four results become the application,
                // applicationAction, context and action arrays.
                menus = dao.FindDistinctByType(Session.ConfigurationHierarchy, MenuItemType.Application);
                WriteMenus(w, "application", menus);
                menus = dao.FindDistinctByType(Session.ConfigurationHierarchy, MenuItemType.ApplicationAction);
                WriteMenus(w, "applicationAction", menus);
                menus = dao.FindDistinctByType(Session.ConfigurationHierarchy, MenuItemType.Context);
                WriteMenus(w, "context", menus);
                menus = dao.FindDistinctByType(Session.ConfigurationHierarchy, MenuItemType.Action);
                WriteMenus(w, "action", menus);

                w.WriteElementEnd();
            }
        }

        /// <summary>
        /// A null collection still writes the named array, left empty.
        /// </summary>
        private void WriteMenus(JsonWriter writer, string type, IEnumerable<MenuItem> menus)
        {
            writer.WriteArrayStart(type);
            if (menus != null)
            {
                foreach (var menu in menus)
                {
                    writer.WriteElementStart(null);
                    writer.Write("id", menu.Id);
                    writer.Write("name", menu.Name);
                    writer.Write("imageName", menu.ImageName);
                    writer.Write("configId", menu.ConfigId);
                    // True only for items owned by the page's own configuration.
                    writer.Write("editable", menu.ConfigId == ConfigId);
                    writer.Write("description", menu.Description);
                    writer.WriteElementEnd();
                }
            }
            writer.WriteArrayEnd();
        }
    }
}
