using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crm.Links
{
  /// <summary>
  ///   A link builder used to resolve the "$Link[Uid]" and "$Link[IA;x]" links.
  /// </summary>
  [Export(Name = "Link/*/$Link")]
  public sealed class DefaultLinkBuilder : IReadLinkBuilder, ILinkRecordBuilder, IQueryLinkBuilder
  {
    #region Fields

    /// <summary>
    /// Captures the text after the first colon inside the brackets, so "$Link[AD:12]" yields "12";
    /// a name without a colon, such as "$Link[AD]", does not match.
    /// </summary>
    private static readonly Regex _rexLinkId           = new Regex(@"\$Link\[[^\]^:]+:([^\]]+)\]", RegexOptions.Singleline | RegexOptions.Compiled);
    /// <summary>
    /// Captures the info area part before any colon, so both "$Link[AD:12]" and "$Link[AD]" yield
    /// "AD".
    /// </summary>
    private static readonly Regex _rexLinkInfoArea     = new Regex(@"\$Link\[([^\]^:]+)(?:[^\]]+)*\]", RegexOptions.Singleline | RegexOptions.Compiled);
    /// <summary>
    /// Captures everything between the brackets, colon and link id included, so "$Link[AD:12]"
    /// yields "AD:12".
    /// </summary>
    private static readonly Regex _rexLinkInfoAreaAndLinkId = new Regex(@"\$Link\[([^\]]*)\]", RegexOptions.Singleline | RegexOptions.Compiled);
    #endregion

    #region ILinkRecordBuilder ...

    /// <summary>
    ///   Determines whether this builder can build link records for the specified link.
    /// </summary>
    /// <param name="infoArea">The parent info area to use.</param>
    /// <param name="link">The link to check.</param>
    /// <returns>
    ///   <c>true</c> when the link id can be parsed and the link refers to the info area of the linked record;
    ///   otherwise <c>false</c>.
    /// </returns>
    public bool CanBuildLinkRecords(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      int    linkId;
      // Parsed before the link id check because the result is compared with the record's own info
      // area below.
      string linkedInfoAreaId = TryParseInfoAreaId(link.LinkName);

      // Requires a usable link id first; a name without an id still passes because it counts as
      // the default link.
      if (!TryParseLinkId(infoArea, link.Uid.InfoAreaId, link.LinkName, out linkId))
      {
        return false;
      }

      // Only links whose named info area equals the linked record's info area are handled here.
      return link.Uid.InfoAreaId == linkedInfoAreaId;
    }

    /// <summary>
    ///   Creates a list of <see cref="LinkRecordReference" /> instances from the specified link.
    /// </summary>
    /// <param name="infoArea">The parent info area to use.</param>
    /// <param name="link">The link to create link record reference for.</param>
    /// <returns>An enumeration of several instances of <see cref="LinkRecordReference" />.</returns>
    /// <exception cref="ArgumentException">
    ///   Thrown when the <paramref name="link" /> is not supported by this builder.
    /// </exception>
    public IEnumerable<LinkRecordReference> BuildLinkRecords(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      int linkId;
      if (!TryParseLinkId(infoArea, link.Uid.InfoAreaId, link.LinkName, out linkId))
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "DefaultLinkBuilder cannot build link records for link '{0}'. Failed to parse link id!", link.LinkName));
      }

      // An auto link id is resolved to a concrete id for this info area pair, because the built
      // record reference needs a real id.
      if (LinkIds.IsAuto(linkId))
      {
        // during link update this mode should be supported as well
        linkId = LinkTools.GetAutoLinkId(infoArea, link.Uid.InfoAreaId);
      }

      yield return LinkRecordReference.Create(link.Uid.InfoAreaId.ToBaseInfoAreaIndex(), link.Uid.RecordId.ToInt64(), linkId);
    }
    #endregion

    #region IQueryLinkBuilder ...

    IBusinessObjectLink IQueryLinkBuilder.BuildLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      // When the link already names the record's own info area it can be used as it stands.
      if (TryParseInfoAreaId(link.LinkName) == link.Uid.InfoAreaId)
      {
        return link;
      }

      // Otherwise the linked record is read first and the link is rebuilt from it.
      RecordUid linkedRecord = ReadLink(infoArea, link);
      if (linkedRecord.IsValid)
      {
        return linkedRecord.AsLink();
      }

      Log.Current.Warning(LogFacilities.Database, string.Format(CultureInfo.InvariantCulture, "An unknown link name '{0}' was used to find records linked to info area '{1}'.", link.LinkName, infoArea.InfoAreaId));
      // Null tells the caller that this builder could not supply a link.
      return null;
    }

    IQueryNode IQueryLinkBuilder.BuildQueryNode(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      // This builder produces no query nodes; callers get null for every link.
      return null;
    }
    #endregion

    #region IReadLinkBuilder ...

    /// <summary>
    ///   Reads a linked record uid using a link.
    /// </summary>
    /// <param name="infoArea">The parent info area to read the link for.</param>
    /// <param name="link">The <see cref="IBusinessObjectLink" /> to read.</param>
    /// <returns>
    ///   Returns a <see cref="RecordUid" /> pointing to the linked record or <see cref="RecordUid.Invalid" /> when the link
    ///     could not be resolved.
    /// </returns>
    public RecordUid ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      string linkName = link.LinkName;

      Match linkMatch = _rexLinkInfoAreaAndLinkId.Match(linkName);
      if (!linkMatch.Success)
      {
        return RecordUid.Invalid;
      }

      // This passes the whole bracket text on, including any ":id" suffix.
      string linkInfoAreaId = linkMatch.Groups[1].Value;

      return InfoAreaTools.GetLinkedRecord(infoArea.Services, link.Uid, linkInfoAreaId);
    }
    #endregion

    /// <summary>
    ///   Formats the specified parameters in to a proper link name.
    /// </summary>
    /// <param name="infoAreaId">The linked info area to format for. Example: 'AD', 'PE'.</param>
    /// <param name="linkId">The "linkId" to format for or <c>-1</c> for the default link id.</param>
    /// <returns>Returns a string like '$Link[AD:12]', '$Link[AD]' (auto link id) or '$Link[FI;KP]' for the 'FIKP' info area.</returns>
    /// <exception cref="ArgumentNullException"> is thrown when any of the arguments is <c>null</c>.</exception>
    /// <exception cref="ArgumentException"> is thrown when any of the arguments is empty.</exception>
    /// <exception cref="InvalidOperationException">
    ///   is thrown when the "KPFI" or "FIKP" links, which are predefined
    ///   system links, are not equal to the default link id (which is <c>-1</c>).
    /// </exception>
    [NotNull]
    public static string FormatLinkName([NotNull] string infoAreaId, int linkId = -1)
    {
      if (infoAreaId == null)
      {
        throw new ArgumentNullException("infoAreaId");
      }

      if (String.IsNullOrEmpty(infoAreaId))
      {
        throw new ArgumentException("Failed to format a link name! The info area ids must not be empty.", "infoAreaId");
      }

      // The "FIKP" and "KPFI" ids are written with a semicolon between the two parts and always
      // use the default link.
      if (infoAreaId == "FIKP")
      {
        if (!LinkIds.IsDefaultOrAuto(linkId))
        {
          throw new InvalidOperationException("Cannot create a link name for 'FIKP' with a non-default link id.");
        }

        return string.Format(CultureInfo.InvariantCulture, "$Link[FI;KP]");
      }

      if (infoAreaId == "KPFI")
      {
        if (!LinkIds.IsDefaultOrAuto(linkId))
        {
          throw new InvalidOperationException("Cannot create a link name for 'KPFI' with a non-default link id.");
        }

        return string.Format(CultureInfo.InvariantCulture, "$Link[KP;FI]");
      }

      // An auto link id leaves the id out entirely, which gives "$Link[AD]".
      if (LinkIds.IsAuto(linkId))
      {
        return string.Format(CultureInfo.InvariantCulture, "$Link[{0}]", infoAreaId);
      }

      return String.Format(CultureInfo.InvariantCulture, "$Link[{0}:{1}]", infoAreaId, linkId);
    }

    public static int ParseLinkId(IInfoAreaService infoArea, string linkInfoAreaId, string linkName)
    {
      int linkId;

      if (!TryParseLinkId(infoArea, linkInfoAreaId, linkName, out linkId))
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid link name '{0}'.", linkName));
      }

      return linkId;
    }

    public static bool TryParseLinkId(string linkName, out int linkId)
    {
      // Without an info area or a linked info area id, only numeric link ids can be parsed.
      return TryParseLinkId(null, null, linkName, out linkId);
    }

    private static bool TryParseLinkId(IInfoAreaService infoArea, string linkInfoAreaId, string linkName, out int linkId)
    {
      if (linkName == null)
      {
        throw new ArgumentNullException("linkName");
      }

      // The default value -1 is what callers receive when the name carries no explicit id.
      linkId = -1;

      Match match = _rexLinkId.Match(linkName);
      if (!match.Success)
      {
        // A name without an id is still valid when it names an info area; linkId then stays -1.
        if (TryParseInfoAreaId(linkName) != null)
        {
          return true;
        }

        return false;
      }

      string linkIdText = match.Groups[1].Value;

      return TryParseLinkIdFromLinkIdText(infoArea, linkInfoAreaId, linkIdText, out linkId);
    }

    public static string TryParseInfoAreaId(string linkName)
    {
      Match match = _rexLinkInfoArea.Match(linkName);
      if (!match.Success)
      {
        return null;
      }

      return match.Groups[1].Value;
    }

    internal static bool TryParseLinkIdFromLinkIdText(IInfoAreaService infoArea, string linkInfoAreaId, string linkIdText, out int linkId)
    {
      linkId = -1;

      // Without schema context, symbolic link type names cannot be resolved, so only plain
      // integers are accepted.
      if ((infoArea == null) && (linkInfoAreaId == null))
      {
        return Int32.TryParse(linkIdText, NumberStyles.Integer, CultureInfo.InvariantCulture, out linkId);
      }

      // The "-1" text is compared using the current culture, but it is parsed with the invariant
      // culture.
      if (linkIdText.IsDigit() || (linkIdText == (-1).ToString(CultureInfo.CurrentCulture)))
      {
        return Int32.TryParse(linkIdText, NumberStyles.Integer, CultureInfo.InvariantCulture, out linkId);
      }

      // A '*' in the text makes it a pattern over the InfoAreaLinkType names. The first matching
      // type that has a schema link wins.
      bool isWildCard = linkIdText.IndexOf('*') >= 0;
      Regex regex     = isWildCard ? new Regex(linkIdText.ToRegexPattern()) : null;

      var allProperties = Enum.GetNames(typeof(InfoAreaLinkType));
      // This needs a non-null infoArea from here on; reaching it with only one of the two context
      // values set throws.
      var linkSchemas   = infoArea.Schema.GetLinkedInfoAreas(linkInfoAreaId, true);

      foreach (var linkTypeText in allProperties)
      {
        if (((regex != null) && regex.IsMatch(linkTypeText)) || String.CompareOrdinal(linkTypeText, linkIdText) == 0)
        {
          InfoAreaLinkType linkType = (InfoAreaLinkType)Enum.Parse(typeof(InfoAreaLinkType), linkTypeText);
          foreach (var linkSchema in linkSchemas)
          {
            if (linkSchema.LinkType == linkType)
            {
              linkId = linkSchema.LinkId;
              return true;
            }
          }
        }
      }

      return false;
    }
  }
}
