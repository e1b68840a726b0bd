/*
 * Extends a query with a KP sub-node that finds the persons belonging to the same group as a given
 * KP record. When the record's main person key is set, the group is defined by that key and the
 * main person system. Otherwise it is defined by the record's CoGrp, CoNo, PeGrp and PeNo fields.
 */
#region

using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;

#endregion

namespace update.Crm.Links
{
  /// <summary>
  /// Link builder implementations for persons in the person info area.
  /// </summary>
  [Export(Name = "Link/KP/$Addressperson")]
  internal class PersonLinkBuilder : IQueryExtensionLinkBuilder
  {
    public bool ExtendQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link)
    {
      if (link == null)
      {
        throw new ArgumentNullException("link");
      }

      // The name match is case-sensitive and uses the current culture. A node is only required
      // once the link is known to be for this builder.
      if (String.Compare(link.LinkName, "$Addressperson", StringComparison.CurrentCulture) != 0)
      {
        return false;
      }

      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      if (!link.IsValid)
      {
        throw new ArgumentException("Argument link must be a valid link.");
      }

      var master = infoArea.Read(link.Uid.RecordId,
                                 PersonFieldIds.MainPersonKey,
                                 PersonFieldIds.MainPersonSystem,
                                 PersonFieldIds.CoGrp,
                                 PersonFieldIds.CoNo,
                                 PersonFieldIds.PeGrp,
                                 PersonFieldIds.PeNo);

      if (master == null)
      {
        throw new Contracts.Exceptions.LinkRecordNotFoundException(link.Uid);
      }

      var linkNode = new QueryNode {InfoAreaId = "KP"};

      // Example: a record with an empty main person key and CoGrp, CoNo, PeGrp, PeNo of A, 1, B, 2
      // yields a sub-node matching exactly those four values. When a key is set, these four fields
      // are ignored.
      if (String.IsNullOrEmpty(master.Get(PersonFieldIds.MainPersonKey)))
      {
        linkNode.Where(Filter.And(
          Filter.Equals(PersonFieldIds.CoGrp, master.Get(PersonFieldIds.CoGrp)),
          Filter.Equals(PersonFieldIds.CoNo, master.Get(PersonFieldIds.CoNo)),
          Filter.Equals(PersonFieldIds.PeGrp, master.Get(PersonFieldIds.PeGrp)),
          Filter.Equals(PersonFieldIds.PeNo, master.Get(PersonFieldIds.PeNo))));
      }
      else
      {
        string mainPersonKey = master.Get(PersonFieldIds.MainPersonKey);
        string mainPersonSystem = master.Get(PersonFieldIds.MainPersonSystem);

        linkNode.Where(
          Filter.And(
            Filter.Equals(PersonFieldIds.MainPersonSystem, Filter.CatalogValue(mainPersonSystem)),
            Filter.Equals(PersonFieldIds.MainPersonKey, mainPersonKey)));
      }

      // The conditions go on a separate KP node attached with With, rather than onto node.Filter.
      node.With(linkNode);

      return true;
    }
  }
}
