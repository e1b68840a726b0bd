/*
 * Writes a JSON script block with the model for an action editor, built from query-string flags.
 * When templates are shown, it includes either a new unsaved action or one read by its id, plus a
 * flag telling which. When menus are shown, it lists the names of the menu items found across the
 * configuration hierarchy.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using ActionArgument = update.Configuration.Entities.ActionArgument;

namespace update.Configuration.Designer.Pages {
    public partial class ActionEdit : DesignerPage {

        protected void WriteScripts() {
            // Everything goes straight to the response output, and the using block ends the writer
            // only after the model element is closed.
            using (var fw = new JsonWriter(Response.Output) { EmitRootAsVar = true }) {
                bool editable = Request.QueryString.GetBool("editable");
                // -1 is the default when actionId is absent and is also the marker for building a
                // new action below.
                int actionId = Request.QueryString.GetInt32("actionId", -1);
                string menuName = Request.QueryString.GetString("menuName");
                // Both section flags default to true, so a request that omits them gets both the
                // template and the menu data.
                bool showMenus = Request.QueryString.GetBool("showMenus", true);
                bool showTemplates = Request.QueryString.GetBool("showTemplates", true);
                string type = Request.QueryString.GetString("type");
                fw.WriteElementStart("model");
                    fw.Write("showMenus", showMenus);
                    fw.Write("showTemplates", showTemplates);
                    fw.Write("editable", editable);
                    fw.Write("type", type);
                    fw.Write("menuName", menuName);
                    if (showTemplates) {
                        Entities.Action action;
                        bool actionCreated = false;
                        // An id of -1 builds the action in memory instead of reading it. Its Id
                        // stays -1, it belongs to the page's current ConfigId and VerticalId, and
                        // its template name and argument list are empty.
                        if (actionId == -1) {
                            action = new Entities.Action { 
                                Id=-1, ConfigId=ConfigId, VerticalId=VerticalId, 
                                Flags = 0,
                                TemplateName = string.Empty,
                                Arguments = EntityCollection.Create<ActionArgument>(),
                            };
                            actionCreated = true;
                        } else {
                            action = CreateDao<ActionDao>().ReadById(actionId);
                        }
                        ChannelTools.Serialize(fw, "entity", action, null);
                        // actionCreated lets the client tell an action built here from one read
                        // from the database.
                        fw.Write("actionCreated", actionCreated);
                    }
                    if (showMenus) {
                        // Each menu item contributes only its Name, written as a bare string in
                        // the order FindMenuActions returns them.
                        var menuItems = CreateDao<MenuItemDao>().FindMenuActions(Session.ConfigurationHierarchy);
                        fw.WriteArrayStart("menuNames");
                        foreach(var menuItem in menuItems) {
                            fw.Write(menuItem.Name);
                        }
                        fw.WriteArrayEnd();
                    }
                fw.WriteElementEnd();
            }

        }
    }
}
