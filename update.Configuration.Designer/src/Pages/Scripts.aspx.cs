/*
 * Serves a script page in two modes, chosen by the "mode" query value. "Show" displays one script:
 * the title uses the "name" parameter, and WriteScripts serializes the script read by the "id"
 * parameter. Any other mode lists every script in the session's hierarchy along with all
 * configuration infos.
 */
using System;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
  public class Scripts : DesignerPage
  {
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      string mode = Request.QueryString.GetString("mode");
      var name = string.Empty;
      // The comparison is ordinal and case-sensitive, so "show" falls into the list mode.
      if (mode == "Show")
      {
        name = Request.QueryString.GetString("name");
        PageTitle = "Script '" + name + "'";
      }
    }

    protected void WriteScripts()
    {
      using (var w
        = new JsonWriter(Response.Output) { EmitRootAsVar = true })
      {
        var scriptDao = this.CreateDao<ScriptDao>();
        var configurationInfoDao = this.CreateDao<ConfigurationInfoDao>();
        string mode = Request.QueryString.GetString("mode");
        var id = Request.QueryString.GetInt32("id");
        
        w.WriteElementStart("model");
        if (mode == "Show")
        {
          var script = scriptDao.ReadById(id);
          w.Serialize("script", script);
        }
        else
        {
          IEntityCollection<Script> scripts = scriptDao.Find(Session.ConfigurationHierarchy) ?? update.Configuration.Entities.EntityCollection.Create<Script>();
          w.Serialize("scripts", scripts);
          // This Find takes no hierarchy argument, unlike the script lookup above.
          IEntityCollection<ConfigurationInfo> configurations = configurationInfoDao.Find();
          w.Serialize("configurations", configurations);
        }
        w.WriteElementEnd();
      }
    }
  }
}
