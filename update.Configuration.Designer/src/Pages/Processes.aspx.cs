/*
 * Writes the processes list page's JSON "model" with every process and wizard in the session's
 * configuration hierarchy. A null DAO result is replaced by an empty collection, so the client
 * always receives both arrays.
 */
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
  public class Processes : DesignerPage
  {
    protected void WriteScript()
    {
      using (var w
        = new JsonWriter(Response.Output) { EmitRootAsVar = true })
      {
        w.WriteElementStart("model");
        IEntityCollection<Entities.Process> processes = this.CreateDao<ProcessDao>().Find(Session.ConfigurationHierarchy) ?? update.Configuration.Entities.EntityCollection.Create<Entities.Process>();
        w.Serialize("processes", processes);

        IEntityCollection<Entities.Wizard> wizards = this.CreateDao<WizardDao>().Find(Session.ConfigurationHierarchy) ?? update.Configuration.Entities.EntityCollection.Create<Entities.Wizard>();
        w.Serialize("wizards", wizards);

        w.WriteElementEnd();
      }
    }
  }
}
