/*
 * Writes a record merge response onto a channel writer: the merge id, the source and destination
 * record identifiers, then a 'conflicts' array when conflicts exist. Each conflict carries its
 * parent info area and link id, and source and destination identifiers built from the child info
 * area and numeric record ids. It also carries the conflict type, an optional matchup record id
 * and per-field source and target values. Nothing opens an enclosing element, so the values land
 * in whatever element the caller has open.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;
using static update.Web.Channels.RecordMergeChannel;

namespace update.Web.Extensions
{
	internal static class RecordMergeExtensions
	{
		public static void Feed(this RecordMergeResponse response, IChannelWriter writer)
		{
			writer.Write("mergeId", response.MergeId);
			response.Source.FeedIfValid(writer, "source");
			response.Destination.FeedIfValid(writer, "destination");
			// Without conflicts the method returns after the identifiers, so no 'conflicts' key is
			// written at all.
			if (response.Conflicts == null)
				return;
			writer.WriteArrayStart("conflicts");
			foreach (var conflict in response.Conflicts)
			{
				writer.WriteElementStart("conflict");
				writer.Write("parentInfoAreaId", conflict.ParentInfoAreaId);
				writer.Write("linkId", conflict.LinkId);
				RecordUid.From(conflict.ChildInfoAreaId, RecordId.FromInt64(conflict.SourceRecordId)).FeedIfValid(writer, "source");
				RecordUid.From(conflict.ChildInfoAreaId, RecordId.FromInt64(conflict.DestinationRecordId)).FeedIfValid(writer, "destination");
				writer.Write("conflictType", conflict.ConflictType);
				var matchupRecordId = RecordId.FromInt64(conflict.MatchupRecordId);
				if (!matchupRecordId.IsInvalid)
					writer.Write("matchupRecordId", matchupRecordId.ToString());
				if (conflict.Fields != null)
				{
					writer.WriteArrayStart("fields");
					foreach (var field in conflict.Fields)
					{
						writer.WriteElementStart("field");
						writer.Write("fieldId", field.FieldId);
						writer.WriteElementStart("source");
						writer.Write("value", field.SourceValue);
						// A DateTime.MinValue timestamp is treated as absent, and the
						// 'lastModification' key is left out for that side.
						if(field.SourceLastModified != DateTime.MinValue)
							writer.Write("lastModification", field.SourceLastModified);
						writer.WriteElementEnd();
						writer.WriteElementStart("target");
						writer.Write("value", field.DestinationValue);
						if (field.DestinationLastModified != DateTime.MinValue)
							writer.Write("lastModification", field.DestinationLastModified);
						writer.WriteElementEnd();
						writer.WriteElementEnd();
					}
					writer.WriteArrayEnd();
				}
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}
	}
}
