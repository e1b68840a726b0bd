using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Crm.Services;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Crm.Links
{
  /// <summary>
  ///   Provides utility methods for handling links.
  /// </summary>
  /// <seealso cref="RecordIdTools" />
  public static class LinkTools
  {
    #region Link name utilities

    /// <summary>
    ///   Formats a name for a link that is identified by its <paramref name="infoAreaId" /> and <paramref name="linkId" />.
    /// </summary>
    /// <param name="infoAreaId">
    ///   The info area id of the link.
    /// </param>
    /// <param name="linkId">
    ///   The link id of the link.
    /// </param>
    /// <returns>
    ///   A string containing the name of the link.
    /// </returns>
    [NotNull]
    public static string FormatLinkName([NotNull] this string infoAreaId, int linkId)
    {
      return DefaultLinkBuilder.FormatLinkName(infoAreaId, linkId);
    }

    /// <summary>
    ///   Formats a name for a link.
    /// </summary>
    /// <param name="linkRecordUid">
    ///   A <see cref="LinkRecordUid" /> that uniquely identifies the link characteristic of the record. 
    /// </param>
    /// <returns>
    ///   A string containing the name for the link. 
    /// </returns>
    public static string FormatLinkName([NotNull] LinkRecordUid linkRecordUid)
    {
      // A null uid throws here rather than returning null, unlike the LinkRecordUid overloads of
      // CreateLink and TryCreateLink further down.
      if (linkRecordUid == null)
        throw new ArgumentNullException("linkRecordUid");
      // An info area id, when present, always takes precedence, so a uid with both an info area id
      // and a generic link id is formatted as a default link name.
      if (!string.IsNullOrEmpty(linkRecordUid.InfoAreaId))
        return DefaultLinkBuilder.FormatLinkName(linkRecordUid.InfoAreaId, linkRecordUid.LinkId);
      // Without an info area id, only a generic link id can still name a link; any other id throws
      // rather than producing a name with no target.
      if (!LinkIds.IsGenericLink(linkRecordUid.LinkId))
        throw new ArgumentException("Failed to format link name! The specified link record uid does not specify a valid link. It lacks an info area id and its link id is not one of a generic link!");
      // Every generic link id maps to the same fixed name, so the numeric id is not carried in the
      // result.
      return LinkNames.Generic;
    }

    /// <summary>
    ///   The default link names recognized by update.CRM are:
    ///   <list type="table">
    ///     <listheader>
    ///       <term>Name</term> <description>Meaning</description>
    ///     </listheader> <item>
    ///       <term>$Link[C/A/BASIS]</term> <description>link on basis infoarea</description>
    ///     </item> <item>
    ///       <term>$Link[C/A/FIRMA]</term> <description>link on company infoarea</description>
    ///     </item> <item>
    ///       <term>$Link[C/A/PERSON]</term> <description>link on contact infoarea</description>
    ///     </item> <item>
    ///       <term>$Link[C/A/PROJEKT]</term> <description>link on project infoarea</description>
    ///     </item> <item>
    ///       <term>$Child</term>
    ///       <description>link on any info area which has $Link with this info area as n:m link (further links needed to get relationship)</description>
    ///     </item>
    ///   </list>
    /// </summary>
    /// <param name="infoAreaId">
    ///   The info area id of the link.
    /// </param>
    /// <seealso cref="IInfoAreaSchemaExtensions.GetDefaultLinkedInfoAreas" />
    public static string FormatLinkName(string infoAreaId)
    {
      // -1 is the link id the shown code passes wherever a default link is meant, as in
      // CreateLink(RecordUid) too.
      return FormatLinkName(infoAreaId, -1);
    }

    /// <summary>
    ///   Determines whether a link by name is the default (auto-resolved) link.
    /// </summary>
    /// <param name="linkName">
    ///   The name of the link.
    /// </param>
    /// <returns>
    ///   <see langword="true" /> if the specified <paramref name="linkName"/> is the default link, <see langword="false" /> otherwise.
    /// </returns>
    public static bool IsDefaultOrAuto(this string linkName)
    {
      // Null and empty names are rejected here, before any parse attempt reaches the builder.
      if (String.IsNullOrEmpty(linkName))
        return false;

      int linkId;
      // The parse must succeed first; a name that does not parse, such as "$Children" if the
      // builder does not read it as an id, is never default.
      return TryParseLinkId(linkName, out linkId) && LinkIds.IsDefaultOrAuto(linkId);
    }

    /// <summary>
    ///   Determines whether the specified link is the default (auto-resolved) link.
    /// </summary>
    /// <param name="link">
    ///   A business object link specifying the main record.
    /// </param>
    /// <returns>
    ///   <see langword="true" /> if the specified link is the default link, <see langword="false" /> otherwise.
    /// </returns>
    public static bool IsDefaultOrAuto([NotNull] IBusinessObjectLink link)
    {
      if (link == null)
        throw new ArgumentNullException("link");

      return IsDefaultOrAuto(link.LinkName);
    }

    /// <summary>
    ///   Attempts to parse a link id from the specified link name.
    /// </summary>
    /// <param name="linkName">
    ///   The name of the link.
    /// </param>
    /// <param name="linkId">
    ///   Upon a succesful attempt, receives the parsed link id; otherwise equals SchemaConstants.INVALID_LINK.
    /// </param>
    /// <returns>
    ///   <see langword="true" /> if the <paramref name="linkId" /> value was successfully parsed; otherwise,
    ///   <see langword="false" />.
    /// </returns>
    public static bool TryParseLinkId(string linkName, out int linkId)
    {
      return DefaultLinkBuilder.TryParseLinkId(linkName, out linkId);
    }

    /// <summary>
    ///   Attempts to parse a link id from the name of the specified link.
    /// </summary>
    /// <param name="link">
    ///   A link specifying the linked info area.
    /// </param>
    /// <param name="linkId">
    ///   Upon a succesful attempt, receives the parsed link id; otherwise equals SchemaConstants.INVALID_LINK.
    /// </param>
    /// <returns>
    ///   <see langword="true" /> if the link id was successfully parsed; otherwise,
    ///   <see langword="false" />.
    /// </returns>
    public static bool TryParseLinkId([NotNull] IBusinessObjectLink link, out int linkId)
    {
      if (link == null)
        throw new ArgumentNullException("link");

      return DefaultLinkBuilder.TryParseLinkId(link.LinkName, out linkId);
    }

    /// <summary>
    ///   Parses a link id from the specified link name.
    /// </summary>
    /// <param name="linkName">
    ///   The name of the link.
    /// </param>
    /// <returns>
    ///   The parsed link id.
    /// </returns>
    /// <remarks>
    ///   The default implementation supports this format: $Link[infoAreaId]
    /// </remarks>
    public static int ParseLinkId(string linkName)
    {
      int linkId;
      // Unlike TryParseLinkId, a name that cannot be parsed throws instead of yielding an invalid
      // id.
      if (!DefaultLinkBuilder.TryParseLinkId(linkName, out linkId))
        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Failed to parse a link id from link name '{0}'.", linkName), "linkName");
      return linkId;
    }

    /// <summary>
    ///   Parses a link id from name of the specified link.
    /// </summary>
    /// <param name="link">
    ///   A link specifying the linked info area.
    /// </param>
    /// <returns>
    ///   The link id of the specified link.
    /// </returns>
    public static int ParseLinkId([NotNull] IBusinessObjectLink link)
    {
      if (link == null)
        throw new ArgumentNullException("link");

      return ParseLinkId(link.LinkName);
    }

    #endregion

    #region Builder methods

    /// <summary>
    ///   Builds a collection of <see cref="LinkRecordReference" />s for the specified
    ///   <paramref name="links" /> and <paramref name="bo" />.
    /// </summary>
    /// <param name="bo">
    ///   The business object.
    /// </param>
    /// <param name="links">
    ///   A collection of links for which to build the link records.
    /// </param>
    public static LinkRecordReference[] BuildWriteLinks(IBusinessObject bo, IEnumerable<IBusinessObjectLink> links)
    {
      // A null collection returns null instead of an empty array, so callers must tell the two
      // apart; an empty collection gives an empty array.
      if (links == null)
        return null;
      var linkRecords = new List<LinkRecordReference>();

      // bo is dereferenced without a check, so a null business object throws a
      // NullReferenceException when links is not null.
      var builderService = bo.InfoArea.Services.Get<ILinkBuildersService>();
      foreach (var link in links) {
        // A link may have a record builder, a field builder, both or neither; a link with neither
        // adds nothing and is skipped without error.
        var linkRecordBuilder = builderService.TryGet<ILinkRecordBuilder>(link);
        if (linkRecordBuilder != null)
          linkRecords.AddRange(linkRecordBuilder.BuildLinkRecords(bo.InfoArea, link));

        // Field builders change the passed business object in place and add nothing to the
        // returned array.
        var linkFieldBuilder = builderService.TryGet<ILinkFieldBuilder>(link);
        if (linkFieldBuilder != null)
          linkFieldBuilder.SetLinkFields(bo.InfoArea, link, bo);
      }

      return linkRecords.ToArray();
    }

    /// <summary>
    /// Same as BuildWriteLinks but without a business object, so only record builders run and no
    /// link fields are set.
    /// </summary>
    public static LinkRecordReference[] BuildLinks(IInfoAreaService infoArea, IEnumerable<IBusinessObjectLink> links)
    {
      // A null collection returns null here as well, not an empty array.
      if (links == null)
        return null;

      var builderService = infoArea.Services.Get<ILinkBuildersService>();
      var linkRecords = new List<LinkRecordReference>();

      foreach (var link in links) {
        var linkRecordBuilder = builderService.TryGet<ILinkRecordBuilder>(link);
        if (linkRecordBuilder != null)
          linkRecords.AddRange(linkRecordBuilder.BuildLinkRecords(infoArea, link));
      }

      return linkRecords.ToArray();
    }

    #endregion

    #region Deprecated methods

    /// <summary>
    ///   Creates a link to the specified record.
    /// </summary>
    /// <param name="bo">
    ///   Business object to create link to.
    /// </param>
    /// <returns>
    ///   A business object referencing the specified record.
    /// </returns>
    [Obsolete("Use extension method 'BusinessObjectExtensions.AsLink()' instead."), NotNull]
    public static IBusinessObjectLink CreateLink([NotNull] IBusinessObject bo)
    {
      return update.Crm.Extensions.BusinessObjectExtensions.AsLink(bo);
    }

    /// <summary>
    ///   Creates a link to a record.
    /// </summary>
    /// <param name="bo">
    ///   Business object to create link to.
    /// </param>
    /// <param name="linkId">
    ///   The link id of the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use extension method 'BusinessObjectExtensions.AsLink(linkId)' instead."), NotNull]
    public static IBusinessObjectLink CreateLink([NotNull] IBusinessObject bo, int linkId)
    {
      if (bo == null)
        throw new ArgumentNullException("bo");
      return update.Crm.Extensions.BusinessObjectExtensions.AsLink(bo, linkId);
    }

    /// <summary>
    ///   Creates a link to a record.
    /// </summary>
    /// <param name="bo">
    ///   Business object to create link to.
    /// </param>
    /// <param name="linkName">
    ///   The link id of the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use extension method 'BusinessObjectExtensions.AsLink(linkName)' instead."), NotNull]
    public static IBusinessObjectLink CreateLink([NotNull] IBusinessObject bo, string linkName)
    {
      if (bo == null)
        throw new ArgumentNullException("bo");
      return update.Crm.Extensions.BusinessObjectExtensions.AsLink(bo, linkName);
    }

    /// <summary>
    ///   Creates a link to a record.
    /// </summary>
    /// <param name="infoAreaId">
    ///   Info area id of the record.
    /// </param>
    /// <param name="recordId">
    ///   Record id of the record. 
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use 'RecordUid.From(...)' and extension method 'RecordUidExtensions.AsLink()' instead."), NotNull]
    public static IBusinessObjectLink CreateLink([NotNull] string infoAreaId, RecordId recordId)
    {
      return RecordUid.From(infoAreaId, recordId).AsLink();
    }

    /// <summary>
    ///   Creates a link to a record.
    /// </summary>
    /// <param name="infoAreaId">
    ///   Info area id of the record.
    /// </param>
    /// <param name="recordId">
    ///   Record id of the record.
    /// </param>
    /// <param name="linkId">
    ///   The link id of the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use 'RecordUid.From(...)' and extension method 'RecordUidExtensions.AsLink(linkId)' instead."), NotNull]
    public static IBusinessObjectLink CreateLink([NotNull] string infoAreaId, RecordId recordId, int linkId)
    {
      if (infoAreaId == null)
        throw new ArgumentNullException("infoAreaId");
      if (recordId.IsInvalid)
        throw new ArgumentException("Failed to create link! Argument 'recordId' must contain a valid record id.");

      // The link id is turned into a name by FormatLinkName, so the link keeps a name and not an
      // id.
      return TryCreateLink(RecordUid.From(infoAreaId, recordId), FormatLinkName(infoAreaId, linkId));
    }

    /// <summary>
    ///   Creates a link to a record.
    /// </summary>
    /// <param name="infoAreaId">
    ///   Info area id of the record.
    /// </param>
    /// <param name="recordId">
    ///   Record id of the record
    /// </param>
    /// <param name="linkName">
    ///   The link name of the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use 'RecordUid.From(...)' and extension method 'RecordUidExtensions.AsLink(linkName)' instead."), NotNull]
    public static IBusinessObjectLink CreateLink(string infoAreaId, RecordId recordId, string linkName)
    {
      if (infoAreaId == null)
        throw new ArgumentNullException("infoAreaId");
      if (recordId.IsInvalid)
        throw new ArgumentException("Failed to create link! Argument 'recordId' must contain a valid record id.");

      return RecordUid.From(infoAreaId, recordId).AsLink(linkName);
    }

    /// <summary>
    ///   Tries to create a link to a record.
    /// </summary>
    /// <param name="infoAreaId">
    ///   Info area id of the record.
    /// </param>
    /// <param name="recordId">
    ///   Record id of the record
    /// </param>
    /// <param name="linkId">
    ///   The link name of the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use 'RecordUid.From(...)' and extension method 'RecordUidExtensions.AsLink(linkId)' instead."), NotNull]
    public static IBusinessObjectLink TryCreateLink(string infoAreaId, RecordId recordId, int linkId)
    {
      return RecordUid.From(infoAreaId, recordId).AsLink(linkId);
    }

    /// <summary>
    ///   Create a link to a record. If the link is valid, a business object link will be returned; otherwise null will be returned.
    /// </summary>
    /// <param name="link">
    ///   The <see cref="LinkRecordUid" /> referencing the record for which to create the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use extension method 'LinkRecordUidExtensions.AsLink()' instead."), CanBeNull]
    public static IBusinessObjectLink CreateLink([CanBeNull] LinkRecordUid link)
    {
      return link != null ? link.AsLink() : null;
    }

    /// <summary>
    ///   Create a link to a record. If the link is valid, a business object link will be returned; otherwise null will be returned.
    /// </summary>
    /// <param name="link">
    ///   The <see cref="LinkRecordUid" /> referencing the record for which to create the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use extension method 'LinkRecordUidExtensions.AsLinkOrNull()' instead."), CanBeNull]
    public static IBusinessObjectLink TryCreateLink([CanBeNull] LinkRecordUid link)
    {
      // The name comes from FormatLinkName(link), which throws when the uid has no info area id
      // and no generic link id; only a null link gives null.
      return link != null ? TryCreateLink((RecordUid)link, FormatLinkName(link)) : null;
    }

    /// <summary>
    ///   Creates a link to a record using default link.
    /// </summary>
    /// <param name="recordUid">
    ///   The <see cref="RecordUid" /> referencing the record for which to create the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use extension method 'RecordUidExtension.AsLink()' instead."), NotNull]
    public static IBusinessObjectLink CreateLink(RecordUid recordUid)
    {
      // -1 asks for the default link, matching FormatLinkName(string).
      return recordUid.AsLink(-1);
    }

    ///<summary>
    ///  Creates a link to a record using the specified link id.
    ///</summary>
    ///<param name="recordUid">
    ///  The <see cref="RecordUid" /> referencing the record for which to create the link.
    ///</param>
    ///<param name="linkId">
    ///  The link id of the link to create from.
    ///</param>
    ///<returns>
    ///  A business object link referencing the specified record.
    ///</returns>
    [Obsolete("Use extension method 'RecordUidExtension.AsLink(linkId)' instead."), NotNull]
    public static IBusinessObjectLink CreateLink(RecordUid recordUid, int linkId)
    {
      return recordUid.AsLink(linkId);
    }

    /// <summary>
    ///   Creates a link to a record.
    /// </summary>
    /// <param name="recordUid">
    ///   The <see cref="RecordUid" /> referencing the record for which to create the link.
    /// </param>
    /// <param name="linkName">
    ///   The link name of the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [Obsolete("Use extension method 'RecordUidExtension.AsLink(linkName)' instead."), NotNull]
    public static IBusinessObjectLink CreateLink(RecordUid recordUid, [NotNull] string linkName)
    {
      if (linkName == null)
        throw new ArgumentNullException("linkName");
      // The null check above is what separates this from TryCreateLink, which accepts a null name.
      return TryCreateLink(recordUid, linkName);
    }

    /// <summary>
    ///   Tries to create a link to a record.
    /// </summary>
    /// <param name="recordUid">
    ///   The <see cref="RecordUid" /> referencing the record for which to create the link.
    /// </param>
    /// <param name="linkName">
    ///   The link name of the link.
    /// </param>
    /// <returns>
    ///   A business object link referencing the specified record.
    /// </returns>
    [NotNull]
    public static IBusinessObjectLink TryCreateLink(RecordUid recordUid, [CanBeNull] string linkName)
    {
      // No validation happens here; the uid may be invalid, and IsValid on the result reports
      // that.
      return new BusinessObjectLink { Uid = recordUid, LinkName = linkName };
    }

    #endregion

    #region Default link tools

    public static bool IsLinkName(string linkName)
    {
      // Only a non-null result from the link builder service counts as a link name.
      return LinkBuilderService.TryParseLinkName(linkName) != null;
    }

    public static int GetAutoLinkId(IInfoAreaService infoArea, string linkInfoAreaId)
    {
      // The second argument false is passed unchanged to GetLinkedInfoAreas; the result is 0 when
      // any link to linkInfoAreaId has link id 0, otherwise -1 for the default link.
      var hasLinkId0 = infoArea.Schema.GetLinkedInfoAreas(linkInfoAreaId, false).Any(linkSchema => linkSchema.LinkId == 0);
      return hasLinkId0 ? 0 : -1;
    }

    #endregion

    /// <summary>
    ///   Implements the <see cref="IBusinessObjectLink"/> interface.
    /// </summary>
    private class BusinessObjectLink : IBusinessObjectLink
    {
      public RecordUid Uid { get; set; }

      public string LinkName { get; set; }

      public bool IsValid
      {
        // Validity depends only on the uid; the link name is not checked.
        get { return Uid.IsValid; }
      }

      public override string ToString()
      {
        // Formats as uid/name, for example a uid followed by "/$Link"; the current culture is used
        // since this is for display only.
        return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", Uid, LinkName);
      }
    }

  }
}
