/*
 * Serves the editor page for a single process step. OnLoad loads all steps in the hierarchy, finds
 * the requested one by id or else by name, and reads it again by id. If nothing is found, it falls
 * back to a new step with ActionId -1 and no items. WriteScript then serializes the step, its
 * action (or a placeholder), the data-provider and dispatcher actions of its items, and the places
 * that use the step: other steps, substeps, processes and process phases.
 */
using System;
using System.Linq;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
  public class ProcessStep : DesignerPage
  {
    private update.Configuration.Entities.ProcessStep _step;
    private IEntityCollection<update.Configuration.Entities.ProcessStep> _steps;

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Int32.MinValue stands for an absent id, so it does not collide with the -1 used elsewhere
      // to mean no action.
      var id = Request.QueryString.GetInt32("id", Int32.MinValue);
      var name = Request.QueryString.GetString("name", string.Empty);

      var dao = this.CreateDao<ProcessStepDao>();

      var newStep = new update.Configuration.Entities.ProcessStep
                      {
                        Id = id,
                        Name = name,
                        ActionId = -1,
                        ConfigId = Session.ConfigId,
                        VerticalId = Session.VerticalId,
                        Items = update.Configuration.Entities.EntityCollection.Create<ProcessStepItem>()
                      };

      _steps = dao.Find(Session.ConfigurationHierarchy);

      // The name is tried only when the id lookup fails. If the list is null or empty, no lookup
      // happens and the new step is used.
      if (_steps != null && _steps.Count > 0 && !_steps.TryGetById(id, out _step))
      {
        _steps.TryGetByName(name, out _step);
      }

      if (_step != null)
      {
        // The step found in the list is read again by id. If that read returns null, the new step
        // is used instead.
        _step = dao.ReadById(_step.Id);
      }

      if (_step == null)
      {
        _step = newStep;
      }

      // This is set for new steps too, whose Id is the query id or Int32.MinValue.
      _step.LastModifyTime = Channels.Channel.GetLastModifyTime(_step.Id, "ProcessStep");
      _step.OverrideMissedChanges = false;

      // If the step has no name, the title falls back to the query name.
      PageTitle = "Step '" + (_step.Name ?? name) + "'";
    }

    protected void WriteScript()
    {
      var stepDao = this.CreateDao<ProcessStepDao>();
      var actionDao = this.CreateDao<ActionDao>();

      update.Configuration.Entities.Action action = actionDao.ReadById(_step.ActionId);
      // The placeholder keeps the step's ActionId (-1 for a new step) with no arguments, so the
      // client always receives an action object.
      if (action == null)
      {
        action = new update.Configuration.Entities.Action
                   {
                     Id = _step.ActionId,
                     Arguments = update.Configuration.Entities.EntityCollection.Create<ActionArgument>(),
                     ConfigId = Session.ConfigId,
                     VerticalId = Session.VerticalId
                   };
      }

      var actions = update.Configuration.Entities.EntityCollection.Create<update.Configuration.Entities.Action>();

      // Load data provider and dispatcher actions
      if (_step.Items != null)
      {
        foreach (var stepItem in _step.Items)
        {
          if (stepItem.ActionId <= -1)
            continue;

          // Both data-provider and dispatcher items contribute actions. Missing actions are
          // skipped, and repeated ones are added again.
          if (stepItem.ItemType == "data-provider"
              || stepItem.ItemType == "dispatcher")
          {
            var providerAction = actionDao.ReadById(stepItem.ActionId);
            if (providerAction != null)
            {
              actions.Add(providerAction);
            }
          }
        }
      }

      var steps = stepDao.FindStepUsages(_step.Name, Session.ConfigurationHierarchy);
      var subSteps = stepDao.FindStepUsagesAsSubStep(_step.Name, Session.ConfigurationHierarchy);

      var processDao = this.CreateDao<ProcessDao>();
      var processes = processDao.FindStepUsages(_step.Name, Session.ConfigurationHierarchy);
      var phases = processDao.FindStepUsagesInPhases(_step.Name, Session.ConfigurationHierarchy) ??
                   update.Configuration.Entities.EntityCollection.Create<update.Configuration.Entities.Process>();

      foreach (var process in phases)
      {
        // Each phase keeps only the items whose StepName equals this step's name. For example,
        // items for steps A, B, A viewed from step A leave two items. This changes only these
        // loaded objects before they are written.
        process.Items =
          update.Configuration.Entities.EntityCollection.Create(
            process.Items.Where(item => item.StepName == _step.Name));
      }

      using (var w
        = new JsonWriter(Response.Output) { EmitRootAsVar = true })
      {
        w.WriteElementStart("model");
        w.Serialize("step", _step);
        // The full step list goes out next to the single step under a separate key.
        w.Serialize("steps", _steps);
        w.Serialize("action", action);
        w.Serialize("actions", actions);

        w.WriteElementStart("usages");
        w.Serialize("steps", steps);
        w.Serialize("subSteps", subSteps);
        w.Serialize("processes", processes);
        w.Serialize("phases", phases);
        w.WriteElementEnd();
        w.WriteElementEnd();
      }
    }
  }
}
