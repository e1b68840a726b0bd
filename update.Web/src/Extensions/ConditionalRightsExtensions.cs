/*
 * Writes conditional rights to a channel writer, either grouped per record or as a flat list. The
 * grouped form is a "conditionalRights" array of "Record" elements, each holding the record uid
 * and its own nested "conditionalRights" array. Each right is a "conditionalRight" element with
 * its field id plus only those optional fields that are set.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class ConditionalRightsExtensions
	{
		public static void Feed(this IEnumerable<KeyValuePair<RecordUid, IList<ConditionalRight>>> conditionalRightsByUid, IChannelWriter writer)
		{
			writer.WriteArrayStart("conditionalRights");
			foreach (var item in conditionalRightsByUid)
			{
				var uid = item.Key;
				var rights = item.Value;

				writer.WriteElementStart("Record");
				uid.Feed(writer);
				rights.Feed(writer);
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}

		public static void Feed(this IEnumerable<ConditionalRight> conditionalRights, IChannelWriter writer)
		{
			writer.WriteArrayStart("conditionalRights");
			foreach (var conditionalRight in conditionalRights)
				conditionalRight.Feed(writer);
			writer.WriteArrayEnd();
		}

		public static void Feed(this ConditionalRight conditionalRight, IChannelWriter writer)
		{
			writer.WriteElementStart("conditionalRight");
			writer.Write("fieldId", conditionalRight.FieldId);
			// Reason goes out as its integer value and only when not None; an ErrorCode of 0, a
			// null Message and a null FormatName are also left out, so a missing field means the
			// default.
			if (conditionalRight.Reason != ConditionalRightReason.None)
				writer.Write("reason", (int)conditionalRight.Reason);
			if (conditionalRight.ErrorCode != 0)
				writer.Write("errorCode", conditionalRight.ErrorCode);
			if (conditionalRight.Message != null)
				writer.Write("message", conditionalRight.Message);
			if (conditionalRight.FormatName != null)
				writer.Write("formatName", conditionalRight.FormatName); 
			writer.WriteElementEnd();
		}
	}
}
