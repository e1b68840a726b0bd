/*
 * Resolves child links by finding, in the schema of the linked record's info area, the link that
 * points to child records, then filtering on that record and joining over the child link's reverse
 * link id. ReadLink runs the same query and keeps a single record's uid.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.InfoAreaServices;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Links
{
  /// <summary>
  /// The three export names are spellings that all map to this builder.
  /// </summary>
  [Export(Name="Link/*/$Children")]
  [Export(Name="Link/*/$Child")]
  [Export(Name="Link/*/$Childs")]
  class ChildrenLinkBuilder : IReadLinkBuilder, IQueryLinkBuilder
  {
    IBusinessObjectLink IQueryLinkBuilder.BuildLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      return null;
    }

    IQueryNode IQueryLinkBuilder.BuildQueryNode(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      // The schema is taken from the info area of link.Uid, the parent record, not from infoArea.
      var childLink = LinkSchemaTools.FindChildLink(infoArea.Session.DatabaseSchema[link.Uid.InfoAreaId], true);

      // With no child link in that schema, no query can be built.
      if (childLink == null)
        return null;

      var filter = FilterTools.CreateFilterFor(infoArea.Services, link.Uid);
      return new QueryNode { InfoAreaId = link.Uid.InfoAreaId, Filter = filter, LinkId = childLink.ReverseLinkId };
    }

    RecordUid IReadLinkBuilder.ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      // The explicit interface cast is needed because BuildQueryNode cannot be called on this
      // directly.
      var cmd = new QueryCommand { Statement = { Root = ((IQueryLinkBuilder)this).BuildQueryNode(infoArea, link) } };

      var record = cmd.ExecuteSingle(infoArea.Services);
      // When the query finds no record, RecordUid.Invalid is returned rather than null.
      return record != null ? record.Uid : RecordUid.Invalid;
    }
  }
}
