using System.Collections.Generic;
using update.Crm.Contracts.Schema;
using update.Lib.Collections;

namespace update.Crm.Links
{
  /// <summary>
  /// Reserved link names and an equality test for link names.
  /// </summary>
  public static class LinkNames
  {
    public const string Children = "$Children";
    public const string CurrentRep = "$CurrentRep";
    /// <summary>
    ///   Format of the link-name is <c>$CustomLink[linkName]</c>.
    /// </summary>
    public const string Custom = "$CustomLink";
    public const string Default = "$Link";
    public const string Generic = "$GenericLink";
    public const string Parent = "$Parent";
    public const string ParentLink = "$ParentLink";

    /// <summary>
    /// Two nulls are equal and one null is unequal. Identical strings match, and otherwise both
    /// names must parse to link ids that LinkIds.AreEqual accepts.
    /// </summary>
    public static bool AreEqual(string linkName1, string linkName2)
    {
      if (linkName1 == null && linkName2 == null)
        return true;
      if (linkName1 == null || linkName2 == null)
        return false;

      if (string.CompareOrdinal(linkName1, linkName2) == 0)
        return true;

      int linkId1, linkId2;
      // If either name does not parse as a link id, for example "$Children", only the exact
      // ordinal match above can make the names equal.
      if (!LinkTools.TryParseLinkId(linkName1, out linkId1) || !LinkTools.TryParseLinkId(linkName2, out linkId2))
        return false;

      return LinkIds.AreEqual(linkId1, linkId2);
    }

    /// <summary>
    /// Wraps AreEqual so dictionaries and sets keyed by link name use the same equality rules.
    /// </summary>
    public static readonly IEqualityComparer<string> EqualityComparer = new DelegateEqualityComparer<string>(AreEqual);
  }
}
