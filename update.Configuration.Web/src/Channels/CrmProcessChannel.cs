/*
 * Exposes channel methods that search, list, read, create, link and delete CRM processes and
 * roles, writing each result through an IChannelWriter under a "data" element or array. Each
 * method opens its own database connection in a using block and creates a CrmProcessDao on it, so
 * the connection is disposed when the method returns. Most methods also read the session
 * configuration and pass it to the DAO. Several methods write a name that starts with "?" without
 * that character and flag it as not selectable. Unknown filter or op strings raise
 * NotSupportedException, while rejected input or a blocked delete is reported as an "error" field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Web.Channels
{
  [Channel]
  public class CrmProcessChannel : Channel
  {
    /// <summary>
    /// Finds processes by name and widens the pattern step by step. The first query uses the
    /// caller's token and exact flag. If it returns at most one row, a trailing "%" is added, and
    /// then a leading one. For example, "Sales" with one hit is retried as "Sales%" and then as
    /// "%Sales%".
    /// </summary>
    [ChannelMethod]
    public void SearchProcess(IChannelWriter writer, string token, bool exact, string types)
    {
      // Test if types is a coma seperated list of integer values, otherwise exit with error!
      if (types != "all")
      {
        // Any value other than "all" must be a comma-separated list of integers. An empty string
        // splits into one empty part, which fails to parse and produces the error.
        foreach (string type in types.Split(','))
        {
          int value;
          if (int.TryParse(type, out value) == false)
          {
            // The error comes back as a single "data" element, while success writes a "data"
            // array, so callers must handle both shapes.
            writer.WriteElementStart("data");
            writer.Write("error", "Types can only be comma separated integer!");
            writer.WriteElementEnd();
            return;
          }
        }
      }

      IConfiguration configuration = Session.Configuration;
      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);
        List<CrmProcess> values = dao.ReadByName(configuration, token, exact, types).ToList();
        // The threshold is at most one result rather than zero, so a single exact match still
        // triggers the widening. A token that already ends with "%" skips this step. The retry is
        // never exact and replaces the earlier list.
        if (values.Count <= 1 && token.EndsWith("%", StringComparison.CurrentCulture) == false)
        {
          token += "%";
          values = dao.ReadByName(configuration, token, false, types).ToList();
        }
        // This test sees the list from the previous retry. If that retry ran, the token already
        // carries the trailing "%", so this can produce "%token%".
        if (values.Count <= 1 && token.StartsWith("%", StringComparison.CurrentCulture) == false)
        {
          token = "%" + token;
          values = dao.ReadByName(configuration, token, false, types).ToList();
        }

        writer.WriteArrayStart("data");
        foreach (CrmProcess value in values)
        {
          // A null name counts as selectable and is written as null. "?Order" becomes selectable
          // false with name "Order".
          bool selectable = value.Name == null || value.Name.StartsWith("?", StringComparison.CurrentCulture) == false;
          string name = selectable ? value.Name : value.Name.Substring(1);

          writer.WriteElementStart("process");
          writer.Write("id", value.Id);
          writer.Write("name", name);
          writer.Write("selectable", selectable);
          writer.Write("displayname", value.DisplayName);
          writer.Write("type", value.Type_);
          writer.WriteElementEnd();
        }
        writer.WriteArrayEnd();
      }
    }

    /// <summary>
    /// Passes the definition string unchanged to UpdateLinks. Success is written whenever that call
    /// returns without throwing.
    /// </summary>
    [ChannelMethod]
    public void SaveProcess(IChannelWriter writer, int processId, string def)
    {
      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);
        dao.UpdateLinks(processId, def);

        writer.WriteElementStart("data");
        writer.Write("success", true);
        writer.WriteElementEnd();
      }
    }

    /// <summary>
    /// Delete process
    /// </summary>
    [ChannelMethod]
    public void DeleteProcess(IChannelWriter writer, int processId)
    {
      IConfiguration configuration = Session.Configuration;
      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);

        CrmProcess process = dao.ReadById(configuration, processId);

        // Check if process/role is not used directly for units.
        int usages = dao.ReadNumberOfUsages(process.Id);
        // The process is deleted only when no unit uses it directly. Otherwise nothing is changed
        // and the usage count is reported.
        if (usages == 0)
        {
          // Parent ids are read before Delete so the response can list the parents whose child
          // lists change.
          IEnumerable<int> parentIds = dao.FindParentIds(process.Id);
          dao.Delete(process);

          writer.WriteElementStart("data");

          // "changed" holds bare parent ids, and "deleted" echoes the requested id.
          writer.WriteArrayStart("changed");
          foreach (int parentId in parentIds)
          {
            writer.Write(parentId);
          }
          writer.WriteArrayEnd();

          writer.Write("deleted", processId);
          writer.WriteElementEnd();
        }
        else
        {
          writer.WriteElementStart("data");
          // Formatting with the invariant culture keeps the message independent of the server
          // culture.
          writer.Write("error", String.Format(System.Globalization.CultureInfo.InvariantCulture, "The process/role could not be deleted because it is directly used with {0} units.", usages));
          writer.WriteElementEnd();
        }
      }
    }

    /// <summary>
    /// Works as get-or-create on name plus type. A match returns its id with bNew false, and its
    /// display name is not updated. Only when nothing matches is a row created and bNew set to
    /// true.
    /// </summary>
    [ChannelMethod]
    public void CreateProcess(IChannelWriter writer, string name, string displayName, int type)
    {
      IConfiguration configuration = Session.Configuration;
      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        bool bNew = false;
        int processId;

        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);
        CrmProcess existingProcess = dao.ReadByName(configuration, name, type);
        if (existingProcess != null)
        {
          processId = existingProcess.Id;
        }
        else
        {
          processId = dao.Create(configuration, name, displayName, type);
          bNew = true;
        }

        writer.WriteElementStart("data");
        writer.Write("bNew", bNew);
        writer.Write("processid", processId);
        writer.WriteElementEnd();
      }
    }

    /// <summary>
    /// Get tree of processes and roles
    /// </summary>
    [ChannelMethod]
    public void GetProcessTree(IChannelWriter writer, string filter)
    {
      IConfiguration configuration = Session.Configuration;
      bool roles = false;
      bool processes = false;

      // A null or empty filter behaves like "all". Any other unlisted value throws.
      if (String.IsNullOrEmpty(filter))
      {
        roles = true;
        processes = true;
      }
      else
      {
        switch (filter)
        {
          case "all":
            processes = true;
            roles = true;
            break;
          case "roles":
            roles = true;
            break;
          case "processes":
            processes = true;
            break;
          default:
            throw new NotSupportedException("Unsupported operation.");
        }
      }

      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        IEnumerable<CrmProcess> processes_ = CreateDao<CrmProcessDao>(connection).Find(configuration);

        writer.WriteArrayStart("data");
        // A node is dropped only if it is a role while roles are off, or a process while processes
        // are off. Nodes that are neither always pass. With "roles", a node that is both role and
        // process is dropped.
        foreach (CrmProcess processNode in processes_.Where(processNode => (!processNode.IsRole || roles) && (!processNode.IsProcess || processes)))
        {
          bool selectable = processNode.Name == null || processNode.Name.StartsWith("?", StringComparison.CurrentCulture) == false;
          string name = selectable ? processNode.Name : processNode.Name.Substring(1);

          writer.WriteElementStart("process");
          writer.Write("id", processNode.Id);
          writer.Write("selectable", selectable);
          writer.Write("name", name);
          writer.Write("displayName", processNode.DisplayName);
          writer.Write("type", processNode.Type_);
          writer.WriteArrayStart("children");
          // Children are written only as linked ids, sorted by Order. Resolving them to entries is
          // left to the caller.
          foreach (CrmProcessLink childProcessNode in processNode.Children.OrderBy(childProcessNode => childProcessNode.Order))
          {
            writer.Write("id", childProcessNode.LinkedProcessId);
          }
          writer.WriteArrayEnd();
          writer.WriteElementEnd();
        }
        writer.WriteArrayEnd();
      }
    }

    [ChannelMethod]
    public void GetProcesses(IChannelWriter writer, string op)
    {
      IConfiguration configuration = Session.Configuration;
      int processRoot = 0;

      // Maps each op name to the numeric type the listed processes must have. "CoreRoleRoot" maps
      // to 0, the same value the variable starts with.
      switch (op)
      {
        case "CoreRoot":
          processRoot = 1;
          break;
        case "DesignerRoot":
          processRoot = 3;
          break;
        case "DesignerProcessGroup":
          processRoot = 5;
          break;
        case "CoreRoleRoot":
          processRoot = 0;
          break;
        case "DesignerRoleRoot":
          processRoot = 2;
          break;
        case "DesignerRoleGroup":
          processRoot = 4;
          break;
        default:
          throw new NotSupportedException("Unsupported operation.");
      }

      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);
        IEnumerable<CrmProcess> processes = dao.Find(configuration);

        writer.WriteArrayStart("data");
        // Every process from Find is loaded and then filtered in memory by Type_.
        foreach (CrmProcess process in processes.Where(p => p.Type_ == processRoot))
        {
          writer.WriteElementStart("process");

          bool selectable = process.Name == null || process.Name.StartsWith("?", StringComparison.CurrentCulture) == false;
          string name = selectable ? process.Name : process.Name.Substring(1);
          writer.Write("id", process.Id);
          writer.Write("selectable", selectable);
          writer.Write("name", name);
          writer.Write("displayName", process.DisplayName);
          writer.Write("type", process.Type_);

          // Unlike GetProcessTree, each child is read with its own ReadById call, one query per
          // link. Children are kept in stored order, not sorted by Order. Links that cannot be
          // read are skipped.
          if (process.Children != null)
          {
            writer.WriteArrayStart("children");
            foreach (var childProcessNode in process.Children)
            {
              var child = dao.ReadById(configuration, childProcessNode.LinkedProcessId);
              if (child != null)
              {
                selectable = child.Name == null || child.Name.StartsWith("?") == false;
                name = selectable ? child.Name : child.Name.Substring(1);
                writer.WriteElementStart("child");
                writer.Write("name", name);
                writer.Write("id", child.Id);
                writer.Write("selectable", selectable);
                writer.Write("displayname", child.DisplayName);
                writer.Write("type", child.Type_);
                writer.WriteElementEnd();
              }
            }
            writer.WriteArrayEnd();
          }
          writer.WriteElementEnd();
        }
        writer.WriteArrayEnd();
      }
    }

    [ChannelMethod]
    public void GetProcess(IChannelWriter writer, int processId)
    {
      IConfiguration configuration = Session.Configuration;

      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);
        // Loads all processes and picks the first one with a matching id. An unknown id yields an
        // empty "data" element.
        CrmProcess process = dao.Find(configuration).FirstOrDefault(p => p.Id == processId);

        writer.WriteElementStart("data");
        if (process != null)
        {
          writer.Write("id", process.Id);
          // The name is written raw here, so a leading "?" is kept, unlike the children below.
          writer.Write("name", process.Name);
          writer.Write("displayName", process.DisplayName);
          writer.Write("type", process.Type_);

          // Children are listed only for a group whose name starts with "#" and which has at least
          // one child. Linked children that cannot be read are left out of the output.
          if (process.IsGroup && string.IsNullOrEmpty(process.Name) == false && process.Name.StartsWith("#", StringComparison.CurrentCulture) && process.Children.Any())
          {
            writer.WriteArrayStart("children");
            // Children are sorted by Order and written as "process" elements.
            foreach (var child in process.Children.OrderBy(p => p.Order))
            {
              CrmProcess childProcess = dao.ReadById(configuration, child.LinkedProcessId);
              if (childProcess == null)
              {
                continue;
              }

              bool selectable = childProcess.Name == null || childProcess.Name.StartsWith("?") == false;
              string name = selectable ? childProcess.Name : childProcess.Name.Substring(1);

              writer.WriteElementStart("process");
              writer.Write("name", name);
              writer.Write("id", childProcess.Id);
              writer.Write("selectable", selectable);
              writer.Write("displayname", childProcess.DisplayName);
              writer.Write("type", childProcess.Type_);
              writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
          }
        }
        writer.WriteElementEnd();
      }
    }

    [ChannelMethod]
    public void GetProcessUnits(IChannelWriter writer, string processIds)
    {
      List<int> lconfigIds = new List<int>();
      // Collects the id of the session configuration and of each parent, nearest first. For
      // example, configuration 7 with parent 3 and grandparent 1 gives [7, 3, 1].
      for (IConfiguration configuration = this.Session.Configuration; configuration != null; configuration = configuration.Parent)
      {
        lconfigIds.Add(configuration.ConfigId);
      }
      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);
        // processIds is passed to the DAO as the raw string.
        IEnumerable<ProcessUsage> processInfos = dao.FindUsages(lconfigIds.ToArray(), processIds);

        writer.WriteArrayStart("data");
        foreach (ProcessUsage processInfo in processInfos)
        {
          writer.WriteElementStart("configurationUnit");

          writer.Write("unitType", processInfo.UnitType);
          writer.Write("id", processInfo.UnitId);
          writer.Write("sid", processInfo.Sid);
          writer.Write("ssid", processInfo.SecondSubId);
          writer.Write("configId", processInfo.ConfigId);
          writer.Write("verticalId", processInfo.VerticalId);
          writer.Write("processId", processInfo.ProcessId);
          writer.Write("unitName", processInfo.UnitName);

          writer.WriteElementEnd();
        }
        writer.WriteArrayEnd();
      }
    }

    [ChannelMethod]
    public void GetProcessNameOrCount(IChannelWriter writer, int processId)
    {
      IConfiguration configuration = Session.Configuration;
      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        CrmProcessDao dao = CreateDao<CrmProcessDao>(connection);
        CrmProcess process = dao.ReadById(configuration, processId);

        int childrenCount = dao.ReadNumberOfChildren(process);
        writer.WriteElementStart("data");
        if (process != null)
        {
          // A group whose name starts with "#" and that has children reports only its child count.
          // Every other process reports its name and display name. A missing process yields an
          // empty element.
          if (process.IsGroup && string.IsNullOrEmpty(process.Name) == false && process.Name.StartsWith("#", StringComparison.CurrentCulture) && childrenCount > 0)
          {
            writer.Write("childrenCount", childrenCount);
          }
          else
          {
            writer.Write("name", process.Name);
            writer.Write("displayName", process.DisplayName);
          }
        }
        writer.WriteElementEnd();
      }
    }

    [ChannelMethod]
    public void UpdateOrCreateProcessGroup(IChannelWriter writer, string processes, string prefix, string processType)
    {
      IConfiguration configuration = Session.Configuration;
      using (IDatabaseConnection connection = Database.OpenConnection())
      {
        // Only "processes" uses GetProcessId with the configuration's vertical id. Any other
        // value, including null, resolves through GetRoleId.
        int processId = processType == "processes" ?
          CrmProcessDao.GetProcessId(connection, processes, prefix, configuration.VerticalId) :
          CrmProcessDao.GetRoleId(connection, processes, prefix);

        writer.WriteElementStart("data");
        writer.Write("processId", processId);
        writer.WriteElementEnd();
      }
    }
  }
}
