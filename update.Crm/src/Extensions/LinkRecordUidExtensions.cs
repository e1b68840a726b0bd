/*
 * Turns a LinkRecordUid into a business object link: it rejects null, casts the uid to RecordUid
 * and passes it to RecordUidExtension.AsLink. The overload without arguments uses the uid's own
 * LinkId.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Links;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
	public static class LinkRecordUidExtensions
	{
		[NotNull]
		public static IBusinessObjectLink AsLink([NotNull] this LinkRecordUid linkUid)
		{
			if (linkUid == null) { throw new System.ArgumentNullException("linkUid"); }

			return RecordUidExtension.AsLink((RecordUid)linkUid, linkUid.LinkId);
		}

		[NotNull]
		public static IBusinessObjectLink AsLink([NotNull] this LinkRecordUid linkUid, string linkName)
		{
			if (linkUid == null) { throw new System.ArgumentNullException("linkUid"); }

			return RecordUidExtension.AsLink((RecordUid)linkUid, linkName);
		}

		[NotNull]
		public static IBusinessObjectLink AsLink([NotNull] this LinkRecordUid linkUid, int linkId)
		{
			if (linkUid == null) { throw new System.ArgumentNullException("linkUid"); }

			return RecordUidExtension.AsLink((RecordUid)linkUid, linkId);
		}

		/// <summary>
		/// A null uid yields null here instead of the ArgumentNullException that the AsLink
		/// overloads throw.
		/// </summary>
		[CanBeNull]
		public static IBusinessObjectLink AsLinkOrNull([CanBeNull] this LinkRecordUid linkUid)
		{
			return linkUid != null ? linkUid.AsLink() : null;
		}
	}
}
