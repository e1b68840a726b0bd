namespace update.Crm.Schema
{
	using update.Lib.Contracts;

	/// <summary> FieldIDs for tabfile 'VR' (Sales Cycle).</summary>
	[FieldIds("VR")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class SalesCycleFieldIds
	{
		/// <summary>This field identifies the status number.</summary>
		public const int StatNo = 0;
		/// <summary>This field identifies the sequence number within the status.</summary>
		public const int SeqNo = 1;
		/// <summary>This field contains the starting date of the sales cycle.</summary>
		public const int StartDate = 2;
		/// <summary>This field contains the ending date of the sales cycle.</summary>
		public const int EndDate = 3;
		/// <summary>This field identifies the department to which the sales cycle should be assigned.</summary>
		public const int Department = 4;
		/// <summary>This field contains the title of the sales cycle.</summary>
		public const int Title = 5;
		/// <summary>This field identifies the priority of the sales cycle.</summary>
		public const int Priority = 6;
		/// <summary>This field identifies the ID to which the sales cycle should be reported.</summary>
		public const int RepID = 7;
		/// <summary>This field identifies the ID of the sales rep group to which the sales cycle should be reported.</summary>
		public const int RepGrpID = 8;
		/// <summary>This field contains the target description of the sales cycle.</summary>
		public const int TargetDesc = 9;
		/// <summary>This field contains the target description of the sales cycle.</summary>
		public const int TargetDesc2 = 10;
		/// <summary>This field contains the target description of the sales cycle.</summary>
		public const int TargetDesc3 = 11;
		/// <summary>This field contains the target description of the sales cycle.</summary>
		public const int TargetDesc4 = 12;
		/// <summary>This field identifies the tenant to which the sales cycle belongs in MyWorld.</summary>
		public const int TenantNo = 4003;
		/// <summary>Synonym for field 'SBRep2'.</summary>
		public const int Rep = 14;
		/// <summary>Synonym for field 'SBRep2Grp'.</summary>
		public const int RepGrp = 15;
		/// <summary>This field identifies the ID of the user who created the tab file record.</summary>
		public const int New = 4010;
		/// <summary>This field identifies the ID of the user who last updated the tab file record.</summary>
		public const int Upd = 4011;
		/// <summary>This field contains the deletion class of the record.</summary>
		public const int DelCd = 4013;
		/// <summary>This field contains the asterix code of the record.</summary>
		public const int Astnr = 4012;
		/// <summary>This field contains the interlock (sales cycle, activity template) company number.</summary>
		public const int CmCd = 4014;
		/// <summary>This field contains the status of the sale: open, won, lost, suspended, deleted.</summary>
		public const int Status = 21;
		/// <summary>This field identifies the time when the tab file record was created.</summary>
		public const int NewTime = 4015;
		/// <summary>This field identifies the time when the tab file record was updated.</summary>
		public const int UpdTime = 4016;
	}
}
