namespace update.Crm.Bb.Schema
{
	/// <summary>The Projects (OJ) fields that hold the key of the parent project; the link builder matches them to StatNo/SeqNo.</summary>
	public static class ProjectHierarchyFieldIds
	{
		/// <summary>ParentStatNo</summary>
		public const int SubProjectStatNo = ProjectsFieldIds.ParentStatNo;
		/// <summary>ParentProjNo</summary>
		public const int SubProjectSeqNo = ProjectsFieldIds.ParentProjNo;
	}
}
