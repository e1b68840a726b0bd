/*
 * Pairs a client data model link with its computed SyncLinkInfo and derives the link's column name
 * and link-kind flags from the two.
 */
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Crm.Contracts.Schema;

namespace update.Mobile.Services.Synchronization
{
	internal class SyncLinkData
	{
		private ClientDataModelLink _clientDataModelLink;
		private SyncLinkInfo _syncLinkInfo;

		internal SyncLinkData(ClientDataModelLink clientDataModelLink, SyncLinkInfo syncLinkInfo)
		{
			_clientDataModelLink = clientDataModelLink;
			_syncLinkInfo = syncLinkInfo;
		}

		internal ClientDataModelLink ClientDataModelLink
		{
			get { return _clientDataModelLink; }
		}

		internal SyncLinkInfo SyncLinkInfo
		{
			get { return _syncLinkInfo; }
		}

		internal ILinkSchema LinkSchema
		{
			get { return _syncLinkInfo.Link; }
		}

		/// <summary>
		/// Null when the link info reports no column. Link id 126 uses the fixed name
		/// "LINK_RECORDID", and any other id uses the related info area and link id, e.g. area "AB"
		/// with link id 0 gives "LINK_AB_0".
		/// </summary>
		public string ColumnName
		{
			get
			{
				if (_syncLinkInfo.HasColumn)
				{
					if (_syncLinkInfo.Link.LinkId == 126)
						return "LINK_RECORDID";
					else
						return string.Format("LINK_{0}_{1}",_clientDataModelLink.RelatedInfoAreaId, _clientDataModelLink.LinkId);
				}
				return null;
			}
		}

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool HasColumn { get { return _syncLinkInfo.HasColumn; } }

        public bool HasGenericLinkColumn
        {
            get { return _syncLinkInfo.HasColumn && _syncLinkInfo.Link.LinkId == 126;}
        }

		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IDAR")]
		public bool IsIDARGenericLink
		{
			get
			{
				return _syncLinkInfo.Link.LinkId == 126 && (_syncLinkInfo.Link.LinkFields.Length != 3 || _syncLinkInfo.Link.LinkFields[1].TargetFieldId < 0);
			}
		}

	}
}
