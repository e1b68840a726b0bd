namespace update.Crm.Schema
{
	using update.Lib.Contracts;

	/// <summary> FieldIDs for tabfile 'P7' (PReCase - Sales Planning Configuration).</summary>
	[FieldIds("P7")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class SalesPlanningConfig2FieldIds
	{
		/// <summary>This field identifies the status number.  Attention: status 18 is reserved for territory planning by the tab file 'PD'.</summary>
		public const int StatNo = 0;
		/// <summary>This field identifies the sequence number within the status.</summary>
		public const int SeqNo = 1;
		/// <summary>This field identifies the MySales tenant.</summary>
		public const int TenantNo = 4003;
		/// <summary>This field contains the sales rep id to which the rep planning data should be assigned.</summary>
		public const int RepID = 3;
		/// <summary>This field contains the sales rep group id to which the rep planning data should be assigned.</summary>
		public const int RepGrpID = 4;
		/// <summary>This field contains the country to which the data should be assigned.</summary>
		public const int Country = 5;
		/// <summary>This field contains the area to which the data should be assigned.</summary>
		public const int Area = 6;
		/// <summary>This field contains the hierarchy level 1 to which the data should be assigned.</summary>
		public const int HierarchyLevel1 = 7;
		/// <summary>This field contains the hierarchy level 2 to which the data should be assigned.</summary>
		public const int HierarchyLevel2 = 8;
		/// <summary>This field contains the hierarchy level 3 to which the data should be assigned.</summary>
		public const int HierarchyLevel3 = 9;
		/// <summary>This field contains the hierarchy level 4 to which the data should be assigned.</summary>
		public const int HierarchyLevel4 = 10;
		/// <summary>This field contains the hierarchy level 5 to which the data should be assigned.</summary>
		public const int HierarchyLevel5 = 11;
		/// <summary>This field contains the hierarchy level 6 to which the data should be assigned.</summary>
		public const int HierarchyLevel6 = 12;
		/// <summary>This field contains the planned growth in percent.</summary>
		public const int PlannedGrowth = 13;
		/// <summary>This field contains the phasing of the plan in month 1.</summary>
		public const int DistributionM1 = 14;
		/// <summary>This field contains the phasing of the plan in month 2.</summary>
		public const int DistributionM2 = 15;
		/// <summary>This field contains the phasing of the plan in month 3.</summary>
		public const int DistributionM3 = 16;
		/// <summary>This field contains the phasing of the plan in month 4.</summary>
		public const int DistributionM4 = 17;
		/// <summary>This field contains the phasing of the plan in month 5.</summary>
		public const int DistributionM5 = 18;
		/// <summary>This field contains the phasing of the plan in month 6.</summary>
		public const int DistributionM6 = 19;
		/// <summary>This field contains the phasing of the plan in month 7.</summary>
		public const int DistributionM7 = 20;
		/// <summary>This field contains the phasing of the plan in month 8.</summary>
		public const int DistributionM8 = 21;
		/// <summary>This field contains the phasing of the plan in month 9.</summary>
		public const int DistributionM9 = 22;
		/// <summary>This field contains the phasing of the plan in month 10.</summary>
		public const int DistributionM10 = 23;
		/// <summary>This field contains the phasing of the plan in month 11.</summary>
		public const int DistributionM11 = 24;
		/// <summary>This field contains the phasing of the plan in month 12.</summary>
		public const int DistributionM12 = 25;
		/// <summary>This field contains 'Y' in the case the plan input should be distributed equlally over the year.</summary>
		public const int EqualDistribution = 26;
		/// <summary>This field contains the sales rep id to which the order entry should be assigned.</summary>
		public const int Rep = 27;
		/// <summary>This field contains the sales rep group id to which the order entry should be assigned.</summary>
		public const int RepGrp = 28;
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
		/// <summary>This field identifies the time when the tab file record was created.</summary>
		public const int NewTime = 4015;
		/// <summary>This field identifies the time when the tab file record was updated.</summary>
		public const int UpdTime = 4016;
	}
}
