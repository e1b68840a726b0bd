using System;

namespace update.Crm.Contracts.Schema
{
	/// <summary>
	/// Link ID definitions. This is a very important intersect between CRM
	/// modules and their owners (developers, analysts, testers...) so it
	/// is important to note that we are classifying the set of valid
	/// LinkIds into different areas which have very different ownership
	/// so we can have 
	/// <list type="bullet">
	///		<item>targeted testing plans for the phases `injecting links`,
	///			`processing links` and maintenance </item>
	///		<item>clear ownership regarding who is in charge of making decisions regarding
	///			each type of link ID</item>
	///		<item>consistent semantical interpretations of the LinkIds as they
	///			are created, processed and maintenance (provided the particularities
	///			of each area are understood an agreed across all of them</item>
	///	</list>
	/// </summary>
	public static class LinkIds
	{
		#region Special IDs

		/// <summary>
		/// Link ID used when the user wants to choose the Link for an operation.
		/// <para>In this case you should not use any of the other constants,
		/// but use <c>-1</c> directly.</para>
		/// </summary>
		public const int Auto = -1;

		/// <summary>
		/// Link ID used when no link is explicitly specified, but there's an implicit
		/// default. For example "Association" for <c>EnterpriseContact</c> relations.
		/// </summary>
		public const int Default = 0;

		#endregion

		#region LId Ranges

		// User defined [1..300[
		// Catalog author defined [300..500[
		// Generated LIds are for company [500..900[
		// Relation LIds are defined in custom object [900...1000[
		// Generatred LIds for relations [1000..2000[
		// Generated LIds for <Via> links [24000..30000[

		/// <summary>
		/// Conventional lower limit UI to allow cataloger to define custom links.
		/// </summary>
		public const int UserDefinedLinkIdMin = 1;

		/// <summary>
		/// Conventional upper limit for the UI to allow cataloger to define custom links.
		/// </summary>
		public const int UserDefinedLinkIdMax = 299;

		/// <summary>
		/// Lower limit for reverse custom links.
		/// </summary>
		public const int ReverseLinkIdMin = 300;

		/// <summary>
		/// Upper limit for reverse custom links.
		/// </summary>
		public const int ReverseLinkIdMax = 499;

		/// <summary>
		/// Lower limit for company generated links.
		/// </summary>
		public const int GeneratedCompanyLinkIdMin = 500;

		/// <summary>
		/// Upper limit for company generated links.
		/// </summary>
		public const int GeneratedCompanyLinkIdMax = 899;

		// UC: Conventions based on LinkIds for Enterprise Structure relations ========

		/// <summary>
		/// Lower limit for relation common links.
		/// </summary>
		public const int RelationLinkIdMin = 900;

		/// <summary>
		/// Upper limit for relation common links.
		/// </summary>
		public const int RelationLinkIdMax = 919;

		/// <summary>
		/// Lower limit for reciprocal relation common links.
		/// </summary>
		public const int ReciprocalRelationLinkIdMin = 920;

		/// <summary>
		/// Upper limit for reciprocal relation common links.
		/// </summary>
		public const int ReciprocalRelationLinkIdMax = 939;

		/// <summary>
		/// LinkId of the bidirectional orgchart which does not distinguish Superior / Subordinate relations
		/// between enterprises. If an orgchart is built using this LinkId, all children are Subordinate of the parent
		/// and the parent is Superior of all children.
		/// </summary>
		public const int EnterpriseStructureRelationsComplete = 950;

		/// <summary>
		/// LinkId of the orgchart which shows parents based on Superior / Subordinate relations between parents and children.
		/// </summary>
		public const int EnterpriseStructureRelationsParents = 960;

		/// <summary>
		/// LinkId of the orgchart which shows parents based on Superior / Subordinate relations between children and parents.
		/// </summary>
		public const int EnterpriseStructureRelationsDescendants = 970;

		/// <summary>
		/// LinkId of the orgchart which shows parents and descendants based on Superior / Subordinate relations between parents, children and parents.
		/// </summary>
		public const int EnterpriseStructureRelationsDescendantsAndParent = 980;

		// UC: End of conventions based on LinkIds for Enterprise Structure relations =

		/// <summary>
		/// Lower limit for general generated links.
		/// </summary>
		public const int GeneratedLinkIdMin = 1000;

		/// <summary>
		/// Upper limit for general generated links.
		/// </summary>
		public const int GeneratedLinkIdMax = 1999;

		/// <summary>
		/// <para>Link ID used for &lt;Via Selection&gt; selections or queries</para>
		/// <para>Note that this LinkID is also used for 1-To-1 links between
		/// info areas created by CRM agents</para>
		/// </summary>
		public const int ViaSelectionLinkId = 123;

		/// <summary>
		/// last used <c>LinkId</c> for  &lt;Via Object Selection&gt; type links
		/// These links have specific names which require SQL queries.
		/// </summary>
		public const int ViaObjectSelectionLinkId = 124;

		/// <summary>
		/// <c>LinkId</c> to be used for generic one-to-one custom links - that is
		/// custom links where the link ID plays no role because they are intended
		/// to work for any link ID.
		/// <para>These work almost identically to <c>ViaSelection</c>, in fact
		/// <see cref="ViaSelectionLinkId"/> could be mapped to these.</para>
		/// </summary>
		public const int GenericLinkIdManyToMany = 125;

		/// <summary>
		/// <see cref="GenericLinkIdManyToMany"/> but reversed
		/// </summary>
		public const int GenericLinkIdManyToOne = 126;

		/// <summary>
		/// <see cref="GenericLinkIdManyToMany"/> but reversed
		/// </summary>
		public const int GenericLinkIdOneToMany = 127;

		/// <summary>
		/// Lower limit for &lt;Via Relation&gt; generated link IDs
		/// </summary>
		public const int ViaRelationLinkIdMin = 24000;

		/// <summary>
		/// Upper limit for &lt;Via Relation&gt; generated link IDs
		/// </summary>
		public const int ViaRelationLinkIdMax = 25999;

		/// <summary>
		/// Lower limit for &lt;Via Association&gt; generated link IDs
		/// </summary>
		public const int ViaAssociationLinkIdMin = 26000;

		/// <summary>
		/// Upper limit for &lt;Via Association&gt; generated link IDs
		/// </summary>
		public const int ViaAssociationLinkIdMax = 27999;

		/// <summary>
		/// Lower limit for &lt;Via Reciprocal Relation&gt; generated link IDs
		/// </summary>
		public const int ViaReciprocalRelationLinkIdMin = 28000;

		/// <summary>
		/// Upper limit for &lt;Via Reciprocal Relation&gt; generated link IDs
		/// </summary>
		public const int ViaReciprocalRelationLinkIdMax = 29999;

		#region ES links

		/// <summary>
		/// LinkId for bidirectional enterprise structure relations
		/// </summary>
		public const int EnterpriseStructureMin = 30000;

		/// <summary>
		/// UpperBound for bidirectional enterprise structure relations
		/// </summary>
		public const int EnterpriseStructureMax = 139999;

		/// <summary>
		/// LinkId for bidirectional enterprise structure relations
		/// </summary>
		public const int EnterpriseStructureComplete = 30000;

		/// <summary>
		/// LinkId for reverse bidirectional enterprise structure links
		/// </summary>
		public const int EnterpriseStructureCompleteReverse = 30500;

		/// <summary>
		/// LinkId for enterprise structure parents links
		/// </summary>
		public const int EnterpriseStructureParents = 32000;

		/// <summary>
		/// LinkId for reverse enterprise structure parents links
		/// </summary>
		public const int EnterpriseStructureParentsReverse = 32500;

		/// <summary>
		/// LinkId for enterprise structure descendants links
		/// </summary>
		public const int EnterpriseStructureDescendants = 34000;

		/// <summary>
		/// LinkId for reverse enterprise structure descendants links
		/// </summary>
		public const int EnterpriseStructureDescendantsReverse = 34500;

		/// <summary>
		/// LinkId for parents and descendents enterprise structure relations
		/// </summary>
		public const int EnterpriseStructureParentsAndDescendants = 36000;

		/// <summary>
		/// LinkId for reverse parents and descendents enterprise structure relations
		/// </summary>
		public const int EnterpriseStructureParentsAndDescendantsReverse = 36500;

		#endregion

		#endregion

		#region Checks

		/// <summary>
		/// Returns true if the given LinkId is one of the generic links.
		/// </summary>
		public static bool IsGenericLink(int linkId)
		{
			// Only the three ids 125, 126 and 127 count as generic links.
			return
				GenericLinkIdManyToMany == linkId
				|| GenericLinkIdManyToOne == linkId
				|| GenericLinkIdOneToMany == linkId;
		}

		/// <summary>
		/// Returns <c>true</c> if the given LinkId is part of the enterprise structure reserved ranges. It does not check
		/// if it is a defined value.
		/// 
		/// <para><seealso cref="EnterpriseStructureMin"/></para>
		/// <para><seealso cref="EnterpriseStructureMax"/></para>
		/// 
		/// </summary>
		/// <param name="linkId"></param>
		/// <returns></returns>
		public static bool IsEnterpriseStructureLink(int linkId)
		{
			// Inclusive range 30000..139999; any value inside it qualifies, not only the named
			// constants.
			if (linkId >= EnterpriseStructureMin && linkId <= EnterpriseStructureMax)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true if the given LinkId is valid. LinkIds from 0 up to
		/// <see cref="GeneratedLinkIdMax"/> are valid.
		/// </summary>
		public static bool IsValid(int linkId)
		{
			// 0..1999 inclusive; Auto (-1) and the Via and enterprise structure ranges from 24000
			// upward are reported as invalid.
			return linkId >= 0 &&
			       linkId <= GeneratedLinkIdMax;
		}

		/// <summary>
		/// Returns true if linkId1 and linkId2 are equal or both
		/// of them are default or auto link IDs.
		/// </summary>
		public static bool AreEqual(int linkId1, int linkId2)
		{
			// Every value <= 0 is treated alike, so -5 equals 0 here.
			if (linkId1 <= 0 && linkId2 <= 0)
				return true;

			return linkId1 == linkId2;
		}

		/// <summary>
		/// <para>Returns true if the given LinkId is the special <see cref="LinkIds.Auto"/> link</para>
		/// </summary>
		/// <param name="linkId">The LinkId to check</param>
		public static bool IsAuto(int linkId)
		{
			// Any negative value counts as Auto, not only -1.
			return (linkId < 0);
		}

		/// <summary>
		/// <para>Returns true if the given LinkId is either <see cref="LinkIds.Default"/>
		/// or <see cref="LinkIds.Auto"/> link</para>
		/// </summary>
		/// <param name="linkId">The LinkId to check</param>
		public static bool IsDefaultOrAuto(int linkId)
		{
			// Zero and all negative values qualify.
			return (linkId <= 0);
		}

		#endregion
	}
}
