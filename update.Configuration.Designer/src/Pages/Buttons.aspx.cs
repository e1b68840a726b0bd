/*
 * Renders the button designer page: OnLoad sets the page title and WriteScripts emits a JSON
 * "model" variable for client script. Both decide independently from the query string whether to
 * list all buttons or show one. A single button is shown when mode is "Show" or a buttonId is
 * present; otherwise every button of the session's configuration hierarchy is listed. The two
 * methods must keep that test in step, or the title and the model would describe different views.
 */
namespace update.Configuration.Designer.Pages
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Web;
	using System.Collections.Specialized;
	using update.Configuration.Dao;
	using update.Configuration.Data;
	using update.Configuration.Entities;
	using update.Configuration.Extensions;
	using update.Configuration.Designer;
	using update.Configuration.Designer.Channels;
	using update.Configuration.Designer.Lib;
	using update.Configuration.Designer.Data;
	using update.Web.Base;
	using update.Web.Base.Channels;
    using update.Web.Base.Channels.FeedWriters;

	/// <summary>
	/// Buttons Aspx page
	/// </summary>
	public class Buttons : DesignerPage
	{
		#region Page Life Cycle 

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            NameValueCollection qs = Request.QueryString;
            string mode = qs.GetString("mode", "All");
            string name = qs.GetString("name");
	        // Int32.MinValue marks a missing or unparsable buttonId, so the checks below treat it
	        // as no id given.
	        var buttonId = qs.GetInt32("buttonId", Int32.MinValue);

			ButtonDao dao = CreateDao<ButtonDao>();

			string title;
            if (mode == "Show" || buttonId != Int32.MinValue)
            {
                Button entity = dao.ReadById(buttonId);

                // The generic "Buttons" title is kept only when no entity was found and no name
                // was supplied. A supplied name wins over the stored one, so mode=Show&name=Foo
                // yields "Button 'Foo'" even if the id lookup found nothing.
                if (entity == null && string.IsNullOrEmpty(name))
                {
                    title = "Buttons";
                }
                else
                {
                    if(string.IsNullOrEmpty(name))
                        name = entity.Name;
                    title = "Button '" + name + "'";
                }
            }
            else
            {
                title = "Buttons";
            }

            PageTitle = title;
		}

		protected void WriteScripts()
		{
			var w = new JsonWriter(Response.Output);
			w.EmitRootAsVar = true;
			
			using (w)
			{
                var mode = Request.QueryString.GetString("mode", "All");
                var name = Request.QueryString.GetString("name");
                var buttonId = Request.QueryString.GetInt32("buttonId", Int32.MinValue);

				ButtonDao dao = CreateDao<ButtonDao>();
				w.WriteElementStart("model");

				if (mode != "Show" && buttonId == Int32.MinValue)
				{
					// A null result from Find is replaced by an empty collection, so the loop
					// below writes an empty array instead of failing.
					IEnumerable<IEntity> buttons = (dao.Find(Session.ConfigurationHierarchy)??
                                                    EntityCollection.Create<Button>()).SortDistinctHierarchical();

					w.WriteArrayStart("buttons");

					// Write out button entries
					foreach (Button button in buttons)
					{
						w.WriteElementStart("button");
						w.Write("id", button.Id);
						w.Write("name", button.Name);
						w.Write("imageName", button.ImageName);
						w.Write("configId", button.ConfigId);
						w.Write("hotKey", button.HotKey);
						// A button is editable only when it belongs to the page's current
						// configuration; buttons inherited from elsewhere in the hierarchy are
						// sent as not editable.
						w.Write("editable", button.ConfigId == ConfigId);
						w.Write("actionId", button.ActionId == 0 ? -1 : button.ActionId);
						w.Write("description", button.Description);
						w.WriteElementEnd();
					}

					w.WriteArrayEnd();
				}
				else
				{
					// Forces the reported mode to "Show" even when only a buttonId selected this
					// branch, so the client receives either "Show" or, on a miss, "Error".
					mode = "Show";

				    Button btn;
				    // The id takes precedence; the name is used for the lookup only when no
				    // buttonId was given.
				    if (buttonId != Int32.MinValue)
				    {
				        btn = dao.ReadById(buttonId);
                    }
                    else
                    {
                        btn = dao.ReadByName(Session.ConfigurationHierarchy, name);
				    }

                    if (btn != null)
                    {
                        // The stored modification time is attached to the serialized button, and
                        // OverrideMissedChanges is sent as false.
                        btn.LastModifyTime = Channel.GetLastModifyTime(btn.Id, "Button");
                        btn.OverrideMissedChanges = false;

						// Replace id by negative id (-1).
						// We do this because select box cannot display
						// empty value (id == 0).
						btn.ActionId = btn.ActionId == 0 ? -1 : btn.ActionId;
						ChannelTools.Serialize(w, "button", btn);

                        // References are looked up by the button's name across the session's
                        // hierarchy and written next to the button.
                        var references = dao.FindReferences(
                            Session.ConfigurationHierarchy, btn.Name);
                        ChannelTools.Serialize(w, "references", references);
					}
					else
					{
						mode = "Error";
                        // Names the button by the name parameter, or by the numeric id when no
                        // name was passed, e.g. buttonId=42 gives "Button '42' does not exist."
                        w.Write("errorMessage", string.Format(CultureInfo.InvariantCulture, "Button '{0}' does not exist.", name??buttonId.ToString(CultureInfo.InvariantCulture)));
					}
				}

				w.Write("mode", mode);
				w.WriteElementEnd();
			}
		}

		#endregion
	}
}
