/*
 * Static helpers for cursor code. They write link references as text, convert between info area
 * cursor flags and query link types in both directions, and write verbose database log lines that
 * describe a write cursor. They also convert core messages into data-contract messages and check
 * rights-bypass flags against the current SecurityZone. All the security helpers follow one rule:
 * setting IgnoreRights, or reading without ReadRecordCheckViewRights, is allowed only when the
 * current zone has AllowIgnoreRights or IgnoreRights set; otherwise they throw
 * AccessDeniedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Logging;

namespace update.Crm.Data
{
    static class CursorTools
    {
        #region Links
        /// <summary>
        /// A null sequence writes nothing. Each link is written as its info area id, "=", and the
        /// link's own text, with a comma before every entry except the first, so two links give
        /// "A=x,B=y" with no trailing comma.
        /// </summary>
        public static void WriteLinksTo(TextWriter writer, IEnumerable<LinkRecordReference> links)
        {
            if (links == null)
                return;

            bool first = true;
            foreach (var link in links)
            {
                if (first)
                    first = false;
                else
                    writer.Write(",");
                writer.Write(link.InfoAreaIndex.ToInfoAreaId());
                writer.Write("=");
                writer.Write(link);
            }
        }
        #endregion Links

        #region Query
        /// <summary>
        /// The checks run in priority order: BacklinkOnly first, then LogicalJoin, then a missing
        /// VirtualInfoArea, which gives Pipelined. Flags with none of these bits, including None,
        /// also give Pipelined. For example,
        /// VirtualInfoArea|NotExisting|UseDisjunctionLinkFieldSweetSpot returns VirtualSweetSpot.
        /// </summary>
        public static QueryLinkType ToObjectLinkType(this InfoAreaCursorFlags flags)
        {
            bool virtualIa = ((flags & InfoAreaCursorFlags.VirtualInfoArea) != 0);
            bool backLnk = ((flags & InfoAreaCursorFlags.BacklinkOnly) != 0);
            bool notExisting = ((flags & InfoAreaCursorFlags.NotExisting) != 0);
            bool logic = ((flags & InfoAreaCursorFlags.LogicalJoin) != 0);
            bool ssDian = ((flags & InfoAreaCursorFlags.UseDisjunctionLinkFieldSweetSpot) != 0);
            // In the backlink branch, LogicalJoin and the sweet-spot bit are ignored, and
            // NotExisting only matters when the info area is virtual.
            if (backLnk)
            {
                if (virtualIa)
                {
                    if (notExisting)
                        return QueryLinkType.ExternalVirtualOrAllowExisting;
                    return QueryLinkType.ExternalVirtual;
                }
                return QueryLinkType.External;
            }
            // A logical join ignores VirtualInfoArea and the sweet-spot bit, so only NotExisting
            // picks between the two logical types.
            if (logic)
            {
                if (notExisting)
                    return QueryLinkType.LogicalAllowExisting;
                return QueryLinkType.Logical;
            }
            if (!virtualIa)
                return QueryLinkType.Pipelined;
            if (notExisting)
            {
                if (ssDian)
                    return QueryLinkType.VirtualSweetSpot;
                return QueryLinkType.VirtualOrAllowExisting;
            }
            if (ssDian)
                return QueryLinkType.LogicalVirtual;
            return QueryLinkType.Virtual;
        }

        /// <summary>
        /// Each listed type maps to flags that ToObjectLinkType turns back into the same type,
        /// except Regular: its None flags convert back to Pipelined. Values not listed throw
        /// ArgumentException.
        /// </summary>
        public static InfoAreaCursorFlags ToInfoAreaCursorFlags(QueryLinkType linkType)
        {
            switch (linkType)
            {
                case QueryLinkType.Regular:              return InfoAreaCursorFlags.None;
                case QueryLinkType.Logical:              return InfoAreaCursorFlags.LogicalJoin;
                case QueryLinkType.External:             return InfoAreaCursorFlags.BacklinkOnly;
                case QueryLinkType.Pipelined:            return InfoAreaCursorFlags.PipelineLink;
                case QueryLinkType.Virtual:              return InfoAreaCursorFlags.VirtualInfoArea;
                case QueryLinkType.LogicalAllowExisting: return InfoAreaCursorFlags.NotExisting | InfoAreaCursorFlags.LogicalJoin;
                case QueryLinkType.VirtualSweetSpot:     return InfoAreaCursorFlags.VirtualInfoArea | InfoAreaCursorFlags.NotExisting | InfoAreaCursorFlags.UseDisjunctionLinkFieldSweetSpot;
                case QueryLinkType.ExternalVirtual:      return InfoAreaCursorFlags.VirtualInfoArea | InfoAreaCursorFlags.BacklinkOnly;
                case QueryLinkType.ExternalVirtualOrAllowExisting:      return InfoAreaCursorFlags.VirtualInfoArea | InfoAreaCursorFlags.BacklinkOnly | InfoAreaCursorFlags.NotExisting;
                case QueryLinkType.VirtualOrAllowExisting:      return InfoAreaCursorFlags.VirtualInfoArea | InfoAreaCursorFlags.NotExisting;
                case QueryLinkType.LogicalVirtual:       return InfoAreaCursorFlags.VirtualInfoArea | InfoAreaCursorFlags.UseDisjunctionLinkFieldSweetSpot;
                default:
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        "Invalid QueryLinkType '{0}'.", linkType));
            }
        }
        #endregion Query

        #region Internal Members
        /// <summary>
        /// The method returns before building any text unless verbose Database logging is on, so
        /// the string work is only done when the line will be logged. The result looks like
        /// "Op(IA,Values=[F1=v1,F2=v2],Links[l1,l2])". Only the InfoAreaId of recordUid is used.
        /// </summary>
        public static void LogCursor(string operation, RecordUid recordUid, IWriteCursor cursor)
        {
            var log = Log.Current;
            if (!log.IsLogged(LogFacilities.Database, LogLevel.Verbose))
                return;

            var text = new StringBuilder();
            text.Append(operation);
            text.Append("(");
            text.Append(recordUid.InfoAreaId);
            text.Append(",Values=[");
            // The Values brackets are written even when Fields is null, which gives "Values=[]".
            if (cursor.Fields != null)
            {
                bool first = true;
                foreach (var field in cursor.Fields)
                {
                    if (first)
                        first = false;
                    else
                        text.Append(",");
                    text.Append(field.FieldId);
                    text.Append("=");
                    text.Append(field.Value);
                }
            }
            text.Append("]");
            // Unlike Values, the whole Links section is left out when there are no references.
            if (cursor.LinkRecordReferences != null && cursor.LinkRecordReferences.Length > 0)
            {
                text.Append(",Links[");
                bool first = true;
                foreach (var lnk in cursor.LinkRecordReferences)
                {
                    if (first)
                        first = false;
                    else
                        text.Append(',');
                    text.Append(lnk);
                }
                text.Append("]");
            }
            text.Append(")");
            log.Info(LogFacilities.Database, text.ToString());
        }

        /// <summary>
        /// A null input returns null, not an empty list. Otherwise the list is built at once, with
        /// one data message per core message and the info area index converted to its id.
        /// </summary>
        public static IList<Crm.Contracts.Data.Message> BuildMessages(this IEnumerable<Crm.Core.Contracts.Message> messages)
        {
            if (messages == null)
                return null;

            return messages
                .Select(m => new Crm.Contracts.Data.Message { InfoAreaId = m.InfoAreaIndex.ToInfoAreaId(), FieldId = m.FieldId, Text = m.Text, Source = m.Source, MessageType = m.MessageType })
                .ToList();
        }

        /// <summary>
        /// If the current zone has IgnoreRights, the flag is added even when the caller did not
        /// request it. A caller that requests IgnoreRights with no current zone gets
        /// AccessDeniedException.
        /// </summary>
        public static CursorFlags SecureFlags(this CursorFlags flags)
        {
            var sz = SecurityZone.Current;
            if (sz != null && sz.IgnoreRights)
                flags |= CursorFlags.IgnoreRights;
            if ((flags & CursorFlags.IgnoreRights) == 0)
                return flags;

            // The zone was just added to the flags, so reaching here with zone IgnoreRights set
            // always passes. Only a caller-set flag can fail this check.
            if (sz == null || !(sz.AllowIgnoreRights || sz.IgnoreRights))
            {
                // IgnoreRights is prohibited.
                throw new AccessDeniedException("Disabling rights using flag 'IgnoreRights' is prohibited.");
            }
            return flags;
        }

        /// <summary>
        /// After the common check, a zone with IgnoreRights also allows overwriting locked and
        /// prohibited records. AllowIgnoreRights alone does not add these flags.
        /// </summary>
        public static CursorFlags SecureWriteFlags(CursorFlags flags)
        {
            flags = SecureFlags(flags);
            var sz = SecurityZone.Current;
            if (sz != null)
            {
                if (sz.IgnoreRights)
                    flags |= CursorFlags.AllowOverwriteLockedRecord | CursorFlags.AllowOverwriteProhibitedRecord;
                return flags;
            }
            return flags;
        }

        /// <summary>
        /// CursorFlags2 has no security-relevant bits handled here, so the flags are returned
        /// unchanged.
        /// </summary>
        public static CursorFlags2 SecureWriteFlags(CursorFlags2 flags)
        {
            return flags;
        }

        /// <summary>
        /// IgnoreRights removes ReadRecordCheckViewRights. After that, any flags without
        /// ReadRecordCheckViewRights count as turning rights off and need the same zone permission.
        /// For example, None with no current zone throws.
        /// </summary>
        public static CursorFlags SecureReadFlags(this CursorFlags flags)
        {
            flags = SecureFlags(flags);
            if ((flags & CursorFlags.IgnoreRights) != 0)
                flags &= ~CursorFlags.ReadRecordCheckViewRights;
            if ((flags & CursorFlags.ReadRecordCheckViewRights) != 0)
                return flags;

            var sz = SecurityZone.Current;
            if (sz == null || !(sz.AllowIgnoreRights || sz.IgnoreRights))
            {
                // Clearing ReadRecordCheckViewRights is prohibited.
                throw new AccessDeniedException("Disabling rights by clearing flag 'ReadRecordCheckViewRights' is prohibited.");
            }
            return flags;
        }

        /// <summary>
        /// Same rule as the CursorFlags overload, applied to the IgnoreRights flag of an info area
        /// cursor.
        /// </summary>
        public static InfoAreaCursorFlags SecureFlags(InfoAreaCursorFlags flags)
        {
            var sz = SecurityZone.Current;
            if (sz != null && sz.IgnoreRights)
                flags |= InfoAreaCursorFlags.IgnoreRights;
            if ((flags & InfoAreaCursorFlags.IgnoreRights) == 0)
                return flags;

            if (sz == null || !(sz.AllowIgnoreRights || sz.IgnoreRights))
            {
                // IgnoreRights is prohibited.
                throw new AccessDeniedException("Disabling rights using 'IgnoreRights' on an info area is prohibited.");
            }
            return flags;
        }
        #endregion Internal Members
    }
}
