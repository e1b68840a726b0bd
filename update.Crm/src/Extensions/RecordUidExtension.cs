/*
 * Builds business object links from record uids. The numeric overloads format a link name from the
 * uid's info area and a link id, and all of them end in LinkTools.TryCreateLink.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Links;
using update.Crm.Links;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
	public static class RecordUidExtension
	{
		[NotNull]
		public static IBusinessObjectLink AsLink(this RecordUid uid)
		{
			// Link id -1 is passed when no particular link is asked for.
			return uid.AsLink(LinkTools.FormatLinkName(uid.InfoAreaId, -1));
		}

		[NotNull]
		public static IBusinessObjectLink AsLink(this RecordUid uid, int linkId)
		{
			return uid.AsLink(LinkTools.FormatLinkName(uid.InfoAreaId, linkId));
		}

		[NotNull]
		public static IBusinessObjectLink AsLink(this RecordUid uid, [CanBeNull] string linkName)
		{
			return LinkTools.TryCreateLink(uid, linkName);
		}

		/// <summary>
		/// Lazily yields one link per uid, and a null sequence yields nothing.
		/// </summary>
		[NotNull]
		public static IEnumerable<IBusinessObjectLink> AsLinks([CanBeNull] this IEnumerable<RecordUid> uids)
		{
			if (uids == null)
				yield break;

			foreach (var uid in uids)
			{
				yield return uid.AsLink();
			}
		}
	}
}
