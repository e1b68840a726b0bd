/*
 * Narrows queries over project records in info area OJ to the parent or the children of one given
 * project record. ExtendQuery picks a helper by link name, and each helper reads the linked
 * record's key pair and ANDs an equality filter onto the query node.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Bb.Schema;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Exceptions;
using update.Lib.Contracts;


namespace update.Crm.Bb.Links
{
	// ----------------------------------------------------------------------------------
	/// <summary>
	/// This extension is responsible for creating links from a record in info area 'OJ' (Project 
	/// Processing) into records from other info areas.
	/// </summary>
	/// <seealso cref="IQueryNode" />
	[Export(Name = "Link/OJ/$Parent")]
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	internal class ProjectLinkBuilder : IQueryExtensionLinkBuilder
	{
		// ------------------------------------------------------------------------------
		/// <summary>
		/// See <see cref="IQueryExtensionLinkBuilder.ExtendQuery" />.
		/// </summary>
		public bool ExtendQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link)
		{
			// Links on any other info area are left to other builders, which the false result
			// signals.
			if (infoArea.InfoAreaId != "OJ")
				return false;

			switch (link.LinkName)
			{
				case "$Parent":
					ExtendParentQuery(infoArea, node, link);
					return true;
				case "$Children":
					ExtendChildrenQuery(infoArea, node, link);
					return true;
			}

			// Unknown link names also return false without touching the node.
			return false;
		}

		private static void ExtendParentQuery(IInfoAreaService infoArea, IQueryNode queryNode, IBusinessObjectLink link)
		{
			RecordId projectRecordId = link.Uid.RecordId;
			if (projectRecordId.IsInvalid)
				throw new ArgumentException("The link must contain a valid record id.");

			// The parent is found through the sub-project key pair stored on this record; a record
			// that can't be read raises LinkRecordNotFoundException instead of leaving the query
			// unfiltered.
			var ojRecord = infoArea.Read(projectRecordId, new[] { ProjectHierarchyFieldIds.SubProjectStatNo, ProjectHierarchyFieldIds.SubProjectSeqNo });
			if (ojRecord == null)
				throw new LinkRecordNotFoundException(link.Uid);

			var filter = Filter.And(
				Filter.Equals(ProjectsFieldIds.StatNo, ojRecord.Get(ProjectHierarchyFieldIds.SubProjectStatNo)),
				Filter.Equals(ProjectsFieldIds.SeqNo, ojRecord.Get(ProjectHierarchyFieldIds.SubProjectSeqNo)));

			// The node's prior filter stays as the second AND operand, so this extension only
			// narrows the results.
			queryNode.Filter = Filter.Combine(BooleanOperator.And, filter, queryNode.Filter);
		}

		private static void ExtendChildrenQuery(IInfoAreaService infoArea, IQueryNode queryNode, IBusinessObjectLink link)
		{
			RecordId projectRecordId = link.Uid.RecordId;
			if (projectRecordId.IsInvalid)
				throw new ArgumentException("The link must contain a valid record id.");

			// Children are matched the other way round: for a project with StatNo 3 and SeqNo 42,
			// the node keeps only rows whose SubProjectStatNo is 3 and SubProjectSeqNo is 42.
			var ojRecord = infoArea.Read(projectRecordId, new[] { ProjectsFieldIds.StatNo, ProjectsFieldIds.SeqNo });
			if (ojRecord == null)
				throw new LinkRecordNotFoundException(link.Uid);

			var filter = Filter.And(
				Filter.Equals(ProjectHierarchyFieldIds.SubProjectStatNo, ojRecord.Get(ProjectsFieldIds.StatNo)),
				Filter.Equals(ProjectHierarchyFieldIds.SubProjectSeqNo, ojRecord.Get(ProjectsFieldIds.SeqNo)));

			queryNode.Filter = Filter.Combine(BooleanOperator.And, filter, queryNode.Filter);
		}
	}
}
