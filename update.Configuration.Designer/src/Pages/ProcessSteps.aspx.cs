/*
 * Writes the process-steps list page's JSON "model" with every process step and wizard step in the
 * session's configuration hierarchy. A null DAO result becomes an empty collection, so both keys
 * are always present.
 */
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
  public class ProcessSteps : DesignerPage
  {
    protected void WriteScript()
    {
      using (var w
        = new JsonWriter(Response.Output) { EmitRootAsVar = true })
      {
        w.WriteElementStart("model");

        // The ?? fallback serializes an empty collection instead of a null.
        IEntityCollection<Entities.ProcessStep> steps = this.CreateDao<ProcessStepDao>().Find(Session.ConfigurationHierarchy) ?? update.Configuration.Entities.EntityCollection.Create<Entities.ProcessStep>();
        w.Serialize("steps", steps);

        IEntityCollection<Entities.WizardStep> wizardSteps = this.CreateDao<WizardStepDao>().Find(Session.ConfigurationHierarchy) ?? update.Configuration.Entities.EntityCollection.Create<Entities.WizardStep>();
        w.Serialize("wizardSteps", wizardSteps);

        w.WriteElementEnd();
      }
    }

  }
}
