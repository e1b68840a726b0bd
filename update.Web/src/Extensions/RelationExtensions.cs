/*
 * Writes relation results onto a channel writer at three nested levels: a list of results, each
 * result with its variables and two captions, and each result's hierarchy data. Write-option
 * objects choose what is emitted and fall back to their Default instances when null. A result's
 * options hand their per-part settings down to its captions and hierarchy.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Services.DataContracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Channels.DataContracts;

namespace update.Web.Extensions
{
	internal static class RelationExtensions
	{
		public static void Feed(this IEnumerable<RelationResult> relations, IChannelWriter writer, RelationWriteOptions writeOptions = null, string elementName = null)
		{
			// The list's element name is not passed on, so each result is written as an unnamed
			// array entry with the shared write options.
			writer.WriteArrayStart(elementName);
			foreach (var relation in relations)
				relation.Feed(writer, writeOptions);
			writer.WriteArrayEnd();
		}

		public static void Feed(this RelationResult relation, IChannelWriter writer, RelationWriteOptions writeOptions = null, string elementName = null, ChannelWriteEmpty feedOptions = ChannelWriteEmpty.Undefined)
		{
			writeOptions = writeOptions ?? RelationWriteOptions.Default;
			if (relation == null)
			{
				writer.WriteEmptyObject(elementName, feedOptions);
				return;
			}
			writer.WriteElementStart(elementName);

			if (relation.Variables != null)
			{
				// Variables are written as plain keys on the result element, ahead of the captions
				// and the hierarchy.
				foreach (var variable in relation.Variables)
					writer.Write(variable.Key, variable.Value);
			}

			relation.RelationTableCaption.Feed(writer, writeOptions.RelationTableCaption, "relationTableCaption", ChannelWriteEmpty.WriteNull);
			relation.NodeTableCaption.Feed(writer, writeOptions.NodeTableCaption, "nodeTableCaption", ChannelWriteEmpty.WriteNull);
			relation.Hierarchy.Feed(writer, writeOptions.Hierarchy, "hierarchy", ChannelWriteEmpty.WriteNull);
			writer.WriteElementEnd();
		}

		public static void Feed(this RelationHierarchyData hierarchy, IChannelWriter writer, RelationHierarchyWriteOptions writeOptions = null, string elementName = null, ChannelWriteEmpty feedOptions = ChannelWriteEmpty.Undefined)
		{
			writeOptions = writeOptions ?? RelationHierarchyWriteOptions.Default;
			// When no hierarchy part is requested, the output matches a null hierarchy: an empty
			// object under feedOptions instead of an empty element.
			if (hierarchy == null || !(writeOptions.RootUid || writeOptions.ParentUid || writeOptions.RelationUid || writeOptions.LevelIndex))
			{
				writer.WriteEmptyObject(elementName, feedOptions);
				return;
			}

			writer.WriteElementStart(elementName);
			if (writeOptions.RootUid)
				hierarchy.RootUid.Feed(writer, "rootUid");
			// The parent uid is nullable and is written only when present, valid and requested,
			// while the root and relation uids are written whenever requested.
			if (hierarchy.ParentUid != null && hierarchy.ParentUid.Value.IsValid && writeOptions.ParentUid)
				hierarchy.ParentUid.Value.Feed(writer, "parentUid");
			if (writeOptions.RelationUid)
				hierarchy.RelationUid.Feed(writer, "relationUid");
			if (writeOptions.LevelIndex)
				writer.Write("levelIndex", hierarchy.LevelIndex);
			writer.WriteElementEnd();
		}
	}
}
