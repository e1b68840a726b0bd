/*
 * Writes the data for the headers list page as one JSON "model" whose "entities" array holds the
 * header groups and the special headers from the session's configuration hierarchy. Each entry
 * carries a "type" of "group" or "special". If a DAO returns null, an empty collection takes its
 * place, so the array is always written and closed.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Extensions;

namespace update.Configuration.Designer.Pages
{
  public class Headers : DesignerPage
  {
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      PageTitle = "Headers";
    }

    protected void WriteScripts()
    {
      using (var w
        = new JsonWriter(Response.Output) { EmitRootAsVar = true })
      {
        w.WriteElementStart("model");
        IEnumerable<Entities.HeaderGroup> headerGroups = this.CreateDao<HeaderGroupDao>().Find(Session.ConfigurationHierarchy);

        // Falling back to an empty collection lets the loop run zero times, so the JSON structure
        // stays balanced.
        if (headerGroups == null)
        {
          headerGroups = update.Configuration.Entities.EntityCollection.Create<Entities.HeaderGroup>();
        }

        w.WriteArrayStart("entities");

        foreach (Entities.HeaderGroup headerGroup in headerGroups)
        {
          w.WriteElementStart("entity");
          w.Write("type", "group");
          w.Write("id", headerGroup.Id);
          // Empty names and descriptions are left out of the output, so the client must treat a
          // missing key as empty. Only groups carry a tableId.
          w.WriteIfNotEmpty("name", headerGroup.Name);
          w.Write("configId", headerGroup.ConfigId);
          w.Write("verticalId", headerGroup.VerticalId);
          w.WriteIfNotEmpty("description", headerGroup.Description);
          w.Write("tableId", headerGroup.TableId);
          w.WriteElementEnd();
        }

        IEnumerable<HeaderSpecial> headerSpecials = this.CreateDao<HeaderDao>().FindSpecialHeaders(Session.ConfigurationHierarchy);

        if (headerSpecials == null)
        {
          headerSpecials = update.Configuration.Entities.EntityCollection.Create<HeaderSpecial>();
        }

        foreach (HeaderSpecial headerSpecial in headerSpecials)
        {
          w.WriteElementStart("entity");
          w.Write("type", "special");
          w.Write("id", headerSpecial.HeaderId);
          // The special-header name is written even when it is empty, unlike the group name above.
          w.Write("name", headerSpecial.Name);
          w.Write("configId", headerSpecial.ConfigId);
          w.Write("verticalId", headerSpecial.VerticalId);
          w.WriteIfNotEmpty("description", headerSpecial.Description);
          w.WriteElementEnd();
        }

        // The ends must mirror the starts: the array closes first, then the "model" object.
        w.WriteArrayEnd();
        w.WriteElementEnd();
      }
    }      
  }
}
