/*
 * Classifies a schema link for synchronization: its value is either carried as a column, resolved
 * by joining on link fields, or computed from the linked record. The constructor runs a chain of
 * early-exit checks on relation type, the allowJoinFieldLinks flags, the link field count and the
 * link id. When none of these decides, it falls back to CheckLinkType, which searches the info
 * area's keys for a two-field key matched by the link fields. The private state set along the way
 * drives HasColumn, ComputeWithLinkRecord, JoinLinkFields and ComposeLinkInfo.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Services;
using update.Mobile.Services.Lib;
using update.Lib.Extensions;

namespace update.Mobile.Services.Synchronization
{
    internal class SyncLinkInfo
    {
        /// <summary>
        /// Checks run in order and the first match wins: indexed relations stop with every flag
        /// false; the bit with value 2 in allowJoinFieldLinks, or a single link field, forces
        /// joining; link ids 126 and 127 skip the generic checks, and 126 still runs CheckLinkType
        /// without join permission.
        /// </summary>
        public SyncLinkInfo(ILinkSchema link, IServiceLocator services, int allowJoinFieldLinks)
        {
            Link = link;

            if (link.RelationType == update.Crm.Core.Contracts.InfoAreaRelationType.Indexed)
                return;

            if ((allowJoinFieldLinks & 2) != 0)
            {
                _joinLinkFields = true;
                return;
            }

            if (Link.LinkFields != null && link.LinkFields.Length == 1)
            {
                _joinLinkFields = true;
                return;
            }

            if (Link.LinkId == 126 || Link.LinkId == 127)
            {
                if (Link.LinkId == 126)
                    CheckLinkType(services, false);
                return;
            }

			// With any nonzero flags, a link field with a negative target or source field id
			// forces joining. With zero flags, destination info areas "KP" and "CP" are computed
			// from the linked record.
			if (allowJoinFieldLinks != 0 && Link != null && Link.LinkFields != null)
			{ 
				for (int i = 0; i < Link.LinkFields.Length; i++)
				{
					if (Link.LinkFields[i].TargetFieldId < 0)
					{
						_joinLinkFields = true;
						break;
					}

					if (Link.LinkFields[i].SourceFieldId < 0)
					{
						_joinLinkFields = true;
						break;
					}
				}

				if (_joinLinkFields)
					return;
			}
			else if (allowJoinFieldLinks == 0)
			{
				if ((Link.DestinationInfoAreaId == "KP" || Link.DestinationInfoAreaId == "CP"))
				{
					_computeWithLinkRecord = true;
					return;
				}
			}

            // Reached only when no earlier check decided; CheckLinkType may choose joining only if
            // allowJoinFieldLinks is nonzero.
            CheckLinkType(services, allowJoinFieldLinks != 0);
        }

        public ILinkSchema Link { get; private set; }
        public bool ComputeWithLinkRecord
        {
            get { return _computeWithLinkRecord; }
        }

        /// <summary>
        /// A column exists only for links that are not joined, not indexed, not id 127, have link
        /// fields, and whose type is neither Extern nor ChildInfoArea. Because it reads
        /// _joinLinkFields, its value depends on when it is read, and CheckLinkType captures it
        /// before changing that flag.
        /// </summary>
        public bool HasColumn
        {
            get
            {
                if (!_joinLinkFields && Link != null && Link.RelationType != update.Crm.Core.Contracts.InfoAreaRelationType.Indexed && Link.LinkId != 127)
                {
                    if (Link.LinkFields != null && Link.LinkType != update.Crm.Core.Contracts.InfoAreaLinkType.Extern && Link.LinkType != update.Crm.Core.Contracts.InfoAreaLinkType.ChildInfoArea)
                        return true;
                }
                return false;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public IQueryNode TreeNode { get; set; }

        public int BusinessObjectIndex { get; set; }

        /// <summary>
        /// Searches the destination info area when the link has a column, and the source area
        /// otherwise, for a record-id or primary key with exactly two fields. With a column, both
        /// key fields must be targets of link fields; their source field ids are then stored and
        /// _fieldsValid is set. Without a column, both key fields must appear as link field
        /// sources.
        /// </summary>
        private void CheckLinkType(IServiceLocator services, bool allowJoinFieldLinks)
        {
            bool hasColumn = HasColumn;

            IInfoAreaSchema infoArea;

            IKeySchema linkKey = null;
            KeyFieldSchema[] linkKeyField = new KeyFieldSchema[2];
            bool statNoFieldFound = false;
            bool seqNoFieldFound = false;

            if (hasColumn)
                infoArea = services.Get<ICrmBaseSession>().DatabaseSchema[Link.DestinationInfoAreaId];
            else
                infoArea = services.Get<ICrmBaseSession>().DatabaseSchema[Link.SourceInfoAreaId];
            foreach (var key in infoArea.Keys)
            {

                if (key.IsRecordId || (key.KeyType & update.Crm.Core.Contracts.KeyType.Primary) != 0)
                {
                    int keyFieldIdx = 0;
                    foreach (KeyFieldSchema field in key.Fields)
                    {
                        // A third key field pushes the index to 3, so the two-field check below
                        // rejects keys with more than two fields.
                        if (keyFieldIdx == 2)
                        {
                            keyFieldIdx = 3;
                            break;
                        }
                        linkKeyField[keyFieldIdx++] = field;
                    }

                    if (keyFieldIdx == 2)
                    {
                        if (hasColumn)
                        {
                            for (keyFieldIdx = 0; keyFieldIdx < Link.LinkFields.Length; keyFieldIdx++)
                            {
                                if (Link.LinkFields[keyFieldIdx].TargetFieldId == linkKeyField[0].FieldId)
                                {
                                    _statNoField = Link.LinkFields[keyFieldIdx].SourceFieldId;
                                    statNoFieldFound = true;
                                    continue;
                                }
                                if (Link.LinkFields[keyFieldIdx].TargetFieldId == linkKeyField[1].FieldId)
                                {
                                    _seqNoField = Link.LinkFields[keyFieldIdx].SourceFieldId;
                                    seqNoFieldFound = true;
                                    continue;
                                }
                            }
                            if (!(statNoFieldFound && seqNoFieldFound))
                                continue;
                            _fieldsValid = true;
                            linkKey = key;
                            break;
                        }

                        for (keyFieldIdx = 0; Link.LinkFields != null && keyFieldIdx < Link.LinkFields.Length; keyFieldIdx++)
                        {

                            if (Link.LinkFields[keyFieldIdx].SourceFieldId == linkKeyField[0].FieldId)
                            {
                                statNoFieldFound = true;
                            }

                            if (Link.LinkFields[keyFieldIdx].SourceFieldId == linkKeyField[1].FieldId)
                            {
                                seqNoFieldFound = true;
                            }
                        }
                        if (statNoFieldFound && seqNoFieldFound)
                        {

                            linkKey = key;
                            break;
                        }
                    }
                }
            }

            // Example: a link with a column, no matching key and joining not allowed is marked
            // ComputeWithLinkRecord.
            if (linkKey == null && Link.LinkId != 126 && Link.LinkId != 127)
            {
                if (allowJoinFieldLinks)
                {
                    _joinLinkFields = true;
                }
                else if (hasColumn)
                    _computeWithLinkRecord = true;
            }
        }

        /// <summary>
        /// Builds a record id from the business object's values in the two source fields found by
        /// CheckLinkType; returns an empty string when those fields were not resolved or when the
        /// conversion throws.
        /// </summary>
        public string ComposeLinkInfo(IBusinessObject bo)
        {
            string linkInfo;

            if (_fieldsValid)
            {
                try
                {
                    linkInfo = RecordTools.ToRecordId(bo, _statNoField, _seqNoField);
                }
                catch (Exception)
                {
                    linkInfo = string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }

            return linkInfo;
        }

        public bool JoinLinkFields
        {
            get { return _joinLinkFields; }
        }

        private bool _joinLinkFields;
        private bool _computeWithLinkRecord;
        private int _seqNoField;
        private int _statNoField;
        private bool _fieldsValid;
    }
}
