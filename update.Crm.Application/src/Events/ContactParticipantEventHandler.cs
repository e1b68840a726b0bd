using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Extensions;

namespace update.Crm.Events
{
  /// <summary>
  /// Implementation of participant events.
  /// </summary>
  [SuppressMessage("Microsoft.Naming",
    "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
  public static class ContactParticipantEventHandler
  {
    static readonly string[] _accountInfoAreaIds = { "FI", "KP", "PE", "CP" };

    private static bool IsAccountInfoAreaId(string infoAreaId)
    {
      return _accountInfoAreaIds.Any(id => SchemaTools.EqualsInfoAreaIdOrBase(id, infoAreaId));
    }

    static void OnQueryPreExecute(object sender, QueryEventArgs e)
    {
      var query = sender as IQueryCommand;
      if (query == null)
        return;

      // Participant handling only applies when the query has at least one link, and only the first
      // link is inspected.
      if (query.Links == null || query.Links.Count <= 0)
        return; // no links so skip participant handling

      var link = query.Links[0];
      if (!IsAccountInfoAreaId(link.Uid.InfoAreaId))
        return; // not an account so skip participant handling

      // A link name with ":" refers to a custom link, except ":0]" which still counts as the
      // default link.
      if (link.LinkName.Contains(":") && !link.LinkName.Contains(":0]"))
        return; // linking to custom fields so skip participant handling

      var statement = query.Statement;
      var root = statement.Root;

      var participantNode = new QueryNode
      {
        Alias = "$Participant",
        InfoAreaId = "MB",
        Visible = false
      };

      // Attendee output flags are copied onto the new root so the participant node keeps producing
      // attendee rows.
      if ((root.CursorFlags & InfoAreaCursorFlags.OutputActivityAttendees) != 0)
        participantNode.CursorFlags |= InfoAreaCursorFlags.OutputActivityAttendees;

      if ((root.CursorFlags & InfoAreaCursorFlags.OutputActivityActorsAsAttendees) != 0)
        participantNode.CursorFlags |= InfoAreaCursorFlags.OutputActivityActorsAsAttendees;

      // The participant node becomes the root and the original root its child, so results are read
      // through MB.
      statement.Root = participantNode;
      participantNode.With(root);
      root.CursorFlags |= InfoAreaCursorFlags.ReadOnlyAdvanced;
      root.CursorFlags2 |= InfoAreaCursorFlags2.OutputContactItemProperties;

      // NOTE: To be backwards compatible, we need to do this, else you cannot
      // use template engine to access :0 field ids when you join with contacts.
      var session = e.Services.Get<ICrmBaseSession>();
      var databaseSchema = session.DatabaseSchema;
      var infoArea = databaseSchema["MB"];
      // The company key moves from the old root to the participant node; the MB schema is fetched
      // again after the change.
      if (root.IsCompanyKeyEnabled(infoArea))
      {
        root.TryEnableCompanyKey(infoArea, false);
        infoArea = databaseSchema["MB"];
        participantNode.TryEnableCompanyKey(infoArea, true);
      }

      if (root.Children == null)
        return;

      // Matches are collected first because the child collection cannot be modified while it is
      // enumerated.
      var movedNodes = new System.Collections.Generic.List<IQueryNode>();
      foreach (var child in root.Children)
      {
        if (!IsAccountInfoAreaId(child.InfoAreaId))
          continue;

        if (!LinkIds.IsDefaultOrAuto(child.LinkId))
          continue;

        movedNodes.Add(child);
      }

      foreach (var node in movedNodes) // move all nodes from left to right
      {
        // NOTE: Do it by hand so we skip e.g. link validation.
        root.Children.Remove(node);
        participantNode.Children.Add(node);
      }
    }

    public static readonly QueryEventHandlers QueryEvents = new QueryEventHandlers
    {
      PreExecute = OnQueryPreExecute
    };
  } // class
}
