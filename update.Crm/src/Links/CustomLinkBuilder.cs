/*
 * Resolves links named $CustomLink[name] through custom link definitions held by the info area
 * schema. Both the query path and the read path first look up the definition with TryGetCustomLink
 * and give null or RecordUid.Invalid when it is missing. The query path also logs that custom
 * links are deprecated.
 */
using update.Crm.Contracts;
using System.Text.RegularExpressions;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.InfoAreaServices;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crm.Links
{
  [Export(Name="Link/*/$CustomLink")]
  class CustomLinkBuilder : IReadLinkBuilder, IQueryLinkBuilder
  {
    IBusinessObjectLink IQueryLinkBuilder.BuildLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      return null;
    }

    IQueryNode IQueryLinkBuilder.BuildQueryNode(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      var customLink = TryGetCustomLink(infoArea.Services, link);

      if (customLink == null)
        return null;

#pragma warning disable 0618
      // Warning 0618 (use of an obsolete member) is suppressed only around this call, and the
      // notice is logged on every query build.
      Log.Current.Info(LogFacilities.Database, @"Using custom links in update.CRM is obsolete. Custom links can be replaced by creating a link in the generic data model!");
#pragma warning restore 0618
      return InfoAreaTools.CreateQueryFor(infoArea.Services, link.Uid, customLink);
    }

    RecordUid IReadLinkBuilder.ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      var customLink = TryGetCustomLink(infoArea.Services, link);

      return customLink != null ? InfoAreaTools.GetLinkedRecord(infoArea.Services, link.Uid, customLink) : RecordUid.Invalid;
    }

    /// <summary>
    /// Returns null when the name has no bracketed part or the schema cannot manage custom links,
    /// so callers need only one null check.
    /// </summary>
    private static CustomLinkSchema TryGetCustomLink(IServiceLocator services, IBusinessObjectLink link)
    {
      // For "$CustomLink[Orders]" the group holds "Orders". With no match, Value is empty and the
      // next check rejects it.
      var linkName = _pattern.Match(link.LinkName).Groups["link"].Value;
      if (linkName.Length == 0)
        return null;

      // The schema is taken from the linked record's info area, and it must implement
      // ICustomLinkManager.
      var linkManager = services.Get<IDatabaseService>().Schema[link.Uid.InfoAreaId] as ICustomLinkManager;

      if (linkManager == null)
        return null;

      return linkManager.GetCustomLink(linkName);
    }

    /// <summary>
    /// The greedy ".+" runs to the last "]", so "$CustomLink[a]b]" yields "a]b".
    /// </summary>
    private static readonly Regex _pattern = new Regex(@"\$CustomLink\[(?<link>.+)\]");
  }
}
