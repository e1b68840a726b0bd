namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.SalesGroup.</summary>
	[FieldIds("SB", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class SalesGroupFieldIds
	{
		/// <summary>Department</summary>
		public const int Department=0;
		/// <summary>ProdGrp</summary>
		public const int ProdGrp=1;
		/// <summary>Rep1ID</summary>
		public const int Rep1ID=2;
		/// <summary>Rep2ID</summary>
		public static int Rep2ID;
		/// <summary>StatNo</summary>
		public static int StatNo;
		/// <summary>SGSerNo</summary>
		public const int SGSerNo=5;
		/// <summary>ABC</summary>
		public static int ABC;
		/// <summary>LeadStatus</summary>
		public static int LeadStatus;
		/// <summary>DistrArea</summary>
		public const int DistrArea=8;
		/// <summary>Area</summary>
		public static int Area;
		/// <summary>KeyAccount</summary>
		public static int KeyAccount;
		/// <summary>GenAgreement</summary>
		public const int GenAgreement=11;
		/// <summary>Reason</summary>
		public const int Reason=12;
		/// <summary>Ranking</summary>
		public static int Ranking;
		/// <summary>VisitFrq</summary>
		public static int VisitFrq;
		/// <summary>VisitUnit</summary>
		public static int VisitUnit;
		/// <summary>VisitDay</summary>
		public static int VisitDay;
		/// <summary>VisitFrom</summary>
		public static int VisitFrom;
		/// <summary>VisitTo</summary>
		public static int VisitTo;
		/// <summary>TelFrq</summary>
		public static int TelFrq;
		/// <summary>TelUnit</summary>
		public static int TelUnit;
		/// <summary>TelDay</summary>
		public static int TelDay;
		/// <summary>TelFrom</summary>
		public static int TelFrom;
		/// <summary>TelTo</summary>
		public static int TelTo;
		/// <summary>LvDatefr</summary>
		public const int LvDatefr=24;
		/// <summary>LvDateto</summary>
		public const int LvDateto=25;
		/// <summary>LtDatefr</summary>
		public const int LtDatefr=26;
		/// <summary>LtDateto</summary>
		public const int LtDateto=27;
		/// <summary>FreeK1</summary>
		public static int FreeK1;
		/// <summary>FreeK2</summary>
		public static int FreeK2;
		/// <summary>FreeK3</summary>
		public static int FreeK3;
		/// <summary>FreeC1</summary>
		public static int FreeC1;
		/// <summary>FreeC2</summary>
		public static int FreeC2;
		/// <summary>FreeC3</summary>
		public static int FreeC3;
		/// <summary>FreeN1</summary>
		public static int FreeN1;
		/// <summary>FreeN2</summary>
		public static int FreeN2;
		/// <summary>FreeN3</summary>
		public static int FreeN3;
		/// <summary>FreeD1</summary>
		public static int FreeD1;
		/// <summary>FreeD2</summary>
		public static int FreeD2;
		/// <summary>FreeD3</summary>
		public static int FreeD3;
		/// <summary>FreeL1</summary>
		public static int FreeL1;
		/// <summary>FreeL2</summary>
		public static int FreeL2;
		/// <summary>FreeL3</summary>
		public static int FreeL3;
		/// <summary>Person</summary>
		public static int Person;
		/// <summary>New</summary>
		public const int New=4010;
		/// <summary>Upd</summary>
		public const int Upd=4011;
		/// <summary>DelCd</summary>
		public const int DelCd=4013;
		/// <summary>Astnr</summary>
		public const int Astnr=4012;
		/// <summary>CmCd</summary>
		public const int CmCd=4014;
		/// <summary>FreeDec1</summary>
		public static int FreeDec1;
		/// <summary>FreeDec2</summary>
		public static int FreeDec2;
		/// <summary>FreeDec3</summary>
		public static int FreeDec3;
		/// <summary>FreeP1</summary>
		public static int FreeP1;
		/// <summary>FreeP2</summary>
		public static int FreeP2;
		/// <summary>FreeP3</summary>
		public static int FreeP3;
		/// <summary>Rep3ID</summary>
		public const int Rep3ID=55;
		/// <summary>Rep4ID</summary>
		public const int Rep4ID=56;
		/// <summary>Rep5ID</summary>
		public const int Rep5ID=57;
		/// <summary>Rep6ID</summary>
		public const int Rep6ID=58;
		/// <summary>Rep7ID</summary>
		public const int Rep7ID=59;
		/// <summary>Rep8ID</summary>
		public const int Rep8ID=60;
		/// <summary>Rep9ID</summary>
		public const int Rep9ID=61;
		/// <summary>Rep10ID</summary>
		public const int Rep10ID=62;
		/// <summary>Document</summary>
		public const int Document=63;
		/// <summary>Text</summary>
		public const int Text=64;
		/// <summary>Sector</summary>
		public const int Sector=65;
		/// <summary>Sector2</summary>
		public const int Sector2=66;
		/// <summary>Sector3</summary>
		public const int Sector3=67;
		/// <summary>Sector4</summary>
		public const int Sector4=68;
		/// <summary>SecGr1</summary>
		public const int SecGr1=69;
		/// <summary>SecGr2</summary>
		public const int SecGr2=70;
		/// <summary>SecGr3</summary>
		public const int SecGr3=71;
		/// <summary>SecGr4</summary>
		public const int SecGr4=72;
		/// <summary>SecNo1</summary>
		public const int SecNo1=73;
		/// <summary>SecNo2</summary>
		public const int SecNo2=74;
		/// <summary>SecNo3</summary>
		public const int SecNo3=75;
		/// <summary>SecNo4</summary>
		public const int SecNo4=76;
		/// <summary>SelField1</summary>
		public const int SelField1=77;
		/// <summary>SelField2</summary>
		public const int SelField2=78;
		/// <summary>SelField3</summary>
		public const int SelField3=79;
		/// <summary>SelField4</summary>
		public const int SelField4=80;
		/// <summary>TMRepID</summary>
		public const int TMRepID=81;
		/// <summary>CoGrp</summary>
		public static int CoGrp;
		/// <summary>CoNo</summary>
		public static int CoNo;
		/// <summary>PeGrp</summary>
		public static int PeGrp;
		/// <summary>PeNo</summary>
		public static int PeNo;
		/// <summary>Rep1GrpID</summary>
		public const int Rep1GrpID=86;
		/// <summary>Rep2GrpID</summary>
		public static int Rep2GrpID;
		/// <summary>Rep3GrpID</summary>
		public const int Rep3GrpID=88;
		/// <summary>Rep4GrpID</summary>
		public const int Rep4GrpID=89;
		/// <summary>Rep5GrpID</summary>
		public const int Rep5GrpID=90;
		/// <summary>Rep6GrpID</summary>
		public const int Rep6GrpID=91;
		/// <summary>Rep7GrpID</summary>
		public const int Rep7GrpID=92;
		/// <summary>Rep8GrpID</summary>
		public const int Rep8GrpID=93;
		/// <summary>Rep9GrpID</summary>
		public const int Rep9GrpID=94;
		/// <summary>Rep10GrpID</summary>
		public const int Rep10GrpID=95;
		/// <summary>TMRepGrpID</summary>
		public const int TMRepGrpID=96;
		/// <summary>Rep1</summary>
		public const int Rep1=97;
		/// <summary>Rep2</summary>
		public static int Rep2;
		/// <summary>Rep3</summary>
		public const int Rep3=99;
		/// <summary>Rep4</summary>
		public const int Rep4=100;
		/// <summary>Rep5</summary>
		public const int Rep5=101;
		/// <summary>Rep6</summary>
		public const int Rep6=102;
		/// <summary>Rep7</summary>
		public const int Rep7=103;
		/// <summary>Rep8</summary>
		public const int Rep8=104;
		/// <summary>Rep9</summary>
		public const int Rep9=105;
		/// <summary>Rep10</summary>
		public const int Rep10=106;
		/// <summary>TMRep</summary>
		public const int TMRep=107;
		/// <summary>Rep1Grp</summary>
		public const int Rep1Grp=108;
		/// <summary>Rep2Grp</summary>
		public static int Rep2Grp;
		/// <summary>Rep3Grp</summary>
		public const int Rep3Grp=110;
		/// <summary>Rep4Grp</summary>
		public const int Rep4Grp=111;
		/// <summary>Rep5Grp</summary>
		public const int Rep5Grp=112;
		/// <summary>Rep6Grp</summary>
		public const int Rep6Grp=113;
		/// <summary>Rep7Grp</summary>
		public const int Rep7Grp=114;
		/// <summary>Rep8Grp</summary>
		public const int Rep8Grp=115;
		/// <summary>Rep9Grp</summary>
		public const int Rep9Grp=116;
		/// <summary>Rep10Grp</summary>
		public const int Rep10Grp=117;
		/// <summary>TMRepGrp</summary>
		public const int TMRepGrp=118;
		/// <summary>MainPersonSystem</summary>
		public static int MainPersonSystem;
		/// <summary>MainPersonKey</summary>
		public static int MainPersonKey;
		/// <summary>SD_ManagementFunction</summary>
		public static int SD_ManagementFunction;
		/// <summary>SD_RepID</summary>
		public static int SD_RepID;
		/// <summary>SD_CoGrp</summary>
		public static int SD_CoGrp;
		/// <summary>SD_CoNo</summary>
		public static int SD_CoNo;
		/// <summary>SD_PeGrp</summary>
		public static int SD_PeGrp;
		/// <summary>SD_PeNo</summary>
		public static int SD_PeNo;
		/// <summary>SD_SalesSectorStatNo</summary>
		public const int SD_SalesSectorStatNo=127;
		/// <summary>SD_SalesSectorSeqNo</summary>
		public const int SD_SalesSectorSeqNo=128;
		/// <summary>SD_ValidFrom</summary>
		public static int SD_ValidFrom;
		/// <summary>SD_ValidTo</summary>
		public static int SD_ValidTo;
		/// <summary>SD_MainContactPerson</summary>
		public static int SD_MainContactPerson;
		/// <summary>SD_Generated</summary>
		public static int SD_Generated;
		/// <summary>SD_Rep</summary>
		public static int SD_Rep;
		/// <summary>SD_Company</summary>
		public static int SD_Company;
		/// <summary>SD_Person</summary>
		public static int SD_Person;
		/// <summary>SD_SalesSector</summary>
		public const int SD_SalesSector=136;
		/// <summary>NewTime</summary>
		public const int NewTime=4015;
		/// <summary>UpdTime</summary>
		public const int UpdTime=4016;
	}
}
