namespace update.Crm.Schema
{
	using update.Lib.Contracts;

	/// <summary> FieldIDs for tabfile 'SB' (Sales Rep Group).</summary>
	[FieldIds("SB", Vertical = VerticalType.BTB)]
	[FieldIds("SB", Vertical = VerticalType.OTC)]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class SalesGroupFieldIds
	{
		/// <summary>This field contains the deputy rep ID.</summary>
		public static int Rep2ID;
		/// <summary>This field contains the status number.</summary>
		public static int StatNo;
		/// <summary>This field contains the A-, B- and C- sales representing area.</summary>
		public static int ABC;
		/// <summary>This field contains the lead status. The following lead statuses are defined: 0 = Cold case, 1 = New lead, 2 = Relationship building, 3 = Opportunity identified, 4 = Need analysis/Earning trust, 5 = Opportunity development, 6 = Account ready to buy, eight = As agreed, 9 = Won.</summary>
		public static int LeadStatus;
		/// <summary>This field contains the geographic area on which the sales rep ID is working.</summary>
		public static int Area;
		/// <summary>This field contains the 'key account' flag.</summary>
		public static int KeyAccount;
		/// <summary>This field contains in which category/segment the company has been put by the sales rep.</summary>
		public static int Ranking;
		/// <summary>This field contains a number which indicates how often the company should be visited.</summary>
		public static int VisitFrq;
		/// <summary>This field contains the periodicity of the VisitFrq field [e.g. 1 (VisitFrq) per month (VisitUnit)]. Allowed values are: P=Period, W=Week, M=Month, Q=Quarter, S=Semiannual, Y=Year.</summary>
		public static int VisitUnit;
		/// <summary>This field identifies the preffered visiting day (within the week).  Allowed values are: 1=Monday, 2=Tuesday, 3=Wednesday, 4=Thursday, 5=Friday, 6=Saturday 7=Sunday, CL=Closing (last day of week). Attantion: only 1 VisitFrq and 1 TelFrq allowed per SB account. It ist not possible to enter VisitDay 3 and 4 when VisitFrq and TelFrq are 2.</summary>
		public static int VisitDay;
		/// <summary>This field contains the preferred time for personal visits (between VisitFrom and VisitTo).</summary>
		public static int VisitFrom;
		/// <summary>This field contains the preferred time for personal visits (between VisitFrom and VisitTo).</summary>
		public static int VisitTo;
		/// <summary>This field contains a number which indicates how often the company should be contacted by telephone.</summary>
		public static int TelFrq;
		/// <summary>This field contains the periodicity of the TelFrq field [e.g. 1 (TelFrq) per month (TelUnit)]. Allowed values are: P=Period, W=Week, M=Month, Q=Quarter, S=Semiannual, Y=Year.</summary>
		public static int TelUnit;
		/// <summary>This field identfies the preferred telephoning day (within the week).  Allowed values are: 1=Monday, 2=Tuesday, 3=Wednesday, 4=Thursday, 5=Friday,6=Saturday, 7=Sunday, CL=Closing (last day of week). Attantion: only 1 VisitFrq and 1 TelFrq allowed per SB account. It ist not possible to enter VisitDay 3 and 4 when VisitFrq and TelFrq are 2.</summary>
		public static int TelDay;
		/// <summary>This field contains the preferred time for telephoning (hour between TelFrom and TelTo).</summary>
		public static int TelFrom;
		/// <summary>This field contains the preferred time for telephoning (hour between TelFrom and TelTo).</summary>
		public static int TelTo;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeK1;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeK2;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeK3;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeC1;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeC2;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeC3;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeN1;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeN2;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeN3;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeD1;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeD2;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeD3;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeL1;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeL2;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeL3;
		/// <summary>Synonym for field 'SBPerson'.</summary>
		public static int Person;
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
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeDec1;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeDec2;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeDec3;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeP1;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeP2;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public static int FreeP3;
		/// <summary>Synonym for field 'PeGrp:PersonGroupId'.</summary>
		public static int CoGrp;
		/// <summary>Synonym for field 'PeNo:PersonNumber'.</summary>
		public static int CoNo;
		/// <summary>Synonym for field 'PeGrp:PersonGroupId'.</summary>
		public static int PeGrp;
		/// <summary>Synonym for field 'PeNo:PersonNumber'.</summary>
		public static int PeNo;
		/// <summary>Synonym for field 'SBRep2GrpID'.</summary>
		public static int Rep2GrpID;
		/// <summary>Synonym for field 'Rep2'.</summary>
		public static int Rep2;
		/// <summary>Synonym for field 'SBRep2Grp'.</summary>
		public static int Rep2Grp;
		/// <summary>Synonym for field 'SDPerson'.</summary>
		public static int MainPersonSystem;
		/// <summary>Synonym for field 'SDPerson:Key'.</summary>
		public static int MainPersonKey;
		/// <summary>Synonym for field 'SDManFunc'.</summary>
		public static int SD_ManagementFunction;
		/// <summary>Synonym for field 'SDRepID'.</summary>
		public static int SD_RepID;
		/// <summary>Synonym for field 'SDCoGrp'.</summary>
		public static int SD_CoGrp;
		/// <summary>Synonym for field 'SDCoNo'.</summary>
		public static int SD_CoNo;
		/// <summary>Synonym for field 'SDPeGrp'.</summary>
		public static int SD_PeGrp;
		/// <summary>Synonym for field 'SDPeNo'.</summary>
		public static int SD_PeNo;
		/// <summary>Synonym for field 'SDValidFrom'.</summary>
		public static int SD_ValidFrom;
		/// <summary>Synonym for field 'SDValidTo'.</summary>
		public static int SD_ValidTo;
		/// <summary>Synonym for field 'SDMainPers'.</summary>
		public static int SD_MainContactPerson;
		/// <summary>Synonym for field 'SDGenerated'.</summary>
		public static int SD_Generated;
		/// <summary>Synonym for field 'SDRep'.</summary>
		public static int SD_Rep;
		/// <summary>Synonym for field 'SDCompany'.</summary>
		public static int SD_Company;
		/// <summary>Synonym for field 'SDPerson'.</summary>
		public static int SD_Person;
		/// <summary>This field identifies the time when the tab file record was created.</summary>
		public const int NewTime = 4015;
		/// <summary>This field identifies the time when the tab file record was updated.</summary>
		public const int UpdTime = 4016;
	}
}
