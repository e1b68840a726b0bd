/*
 * Serves the editor page for a single process. OnLoad resolves the process by a non-negative "id",
 * or else by "name" within the session's configuration hierarchy, or else creates a new unsaved
 * process with that name. It then sets the title and the package context. WriteScript relies on
 * _process being set by OnLoad. It serializes the process together with all steps, selectable
 * header names, the actions its data-provider items use, and the menus and buttons that refer to
 * it by name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
  public class Process : DesignerPage
  {
    private update.Configuration.Entities.Process _process;
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      var dao = this.CreateDao<ProcessDao>();

      // -1 marks an absent id. Id 0 still counts as a lookup by id.
      int id = Request.QueryString.GetInt32("id", -1);
      var name = Request.QueryString.GetString("name");

      if (id >= 0)
      {
        _process = dao.ReadById(id);
      }
      else if (!string.IsNullOrEmpty(name))
      {
        _process = dao.ReadByName(Session.ConfigurationHierarchy, name);
      }

      if (_process == null)
      {
        _process = new update.Configuration.Entities.Process {Name = name};
      }

      // Only stored processes (Id > 0) get a last-modify time from the channel, so a new process
      // keeps its defaults.
      if (_process.Id > 0)
      {
        _process.LastModifyTime = Channels.Channel.GetLastModifyTime(_process.Id, "Process");
        _process.OverrideMissedChanges = false;
      }

      // Reloads name from the process, so the title and the package context use the stored name
      // rather than the query value.
      name = _process.Name;
      PageTitle = "Process '" + name + "'";

      PackageContext = new PackageContext
                         {
                               UnitType = UnitType.ProcessUnit,
                               Name = name,
                               ConfigId = _process != null
                                            ? _process.ConfigId
                                            : Session.ConfigId
                             };
    }

    protected void WriteScript()
    {
      IEntityCollection<Entities.ProcessStep> steps = this.CreateDao<ProcessStepDao>().Find(Session.ConfigurationHierarchy);

      var headerNames = new List<string>(this.CreateDao<HeaderDao>().FindSpecialHeaderNames(Session.ConfigurationHierarchy));
      // An empty string at index 0 is the "no header" choice. If the process's header is not among
      // the known names, it is inserted at index 1 so it stays selectable. For example, ["A","B"]
      // with header "X" becomes ["", "X", "A", "B"].
      headerNames.Insert(0,string.Empty);
      if (!string.IsNullOrEmpty(_process.Header) && !headerNames.Contains(_process.Header))
        headerNames.Insert(1, _process.Header);

      var actionDao = this.CreateDao<ActionDao>();
      var actions = update.Configuration.Entities.EntityCollection.Create<update.Configuration.Entities.Action>();

      if (_process.Items != null)
      {
        foreach (var item in _process.Items)
        {
          // An ActionId of -1 or below means the item has no action. Of the remaining items, only
          // data-provider ones are read. Actions that cannot be found are skipped, and an action
          // referenced twice is added twice.
          if (item.ActionId <= -1)
            continue;

          if (item.ItemType == "data-provider")
          {
            var action = actionDao.ReadById(item.ActionId);
            if (action != null)
            {
              actions.Add(action);
            }
          }
        }
      }

      IEntityCollection<update.Configuration.Entities.MenuItem> menus = this.CreateDao<MenuItemDao>().FindProcessUsages(_process.Name, Session.ConfigurationHierarchy);
      IEntityCollection<update.Configuration.Entities.Button> buttons = this.CreateDao<ButtonDao>().FindProcessUsages(_process.Name, Session.ConfigurationHierarchy);

      using (var w
        = new JsonWriter(Response.Output) { EmitRootAsVar = true })
      {
        w.WriteElementStart("model");

        w.Serialize("process", _process);
        w.Serialize("actions", actions);
        w.Serialize("steps", steps);
        w.Serialize("headerNames", headerNames);
        // "phase" is passed through from the query string unchanged.
        w.Write("phase", Request.QueryString.GetString("phase"));

        w.WriteElementStart("usages");
        w.Serialize("menus", menus);
        w.Serialize("buttons", buttons);
        w.WriteElementEnd();

        w.WriteElementEnd();
      }
    }
  }
}
