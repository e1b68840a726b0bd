namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	using update.Lib.Contracts;

	///<summary>
	/// This class holds the field ids for the info area InstBase.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("IB", Vertical = VerticalType.Wst)]
	[FieldIdsAttribute("IB", Vertical = VerticalType.Sales)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class InstBaseFieldIds
	{
		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public static int StatNo;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public static int SeqNo;

		/// <summary>
		/// This is the field SalesRepID
		/// </summary>
		public static int SalesRepID;

		/// <summary>
		/// This is the field LeasContNo
		/// </summary>
		public static int LeasContNo;

		/// <summary>
		/// This is the field LeasTerm
		/// </summary>
		public static int LeasTerm;

		/// <summary>
		/// This is the field LeasExpiry
		/// </summary>
		public static int LeasExpiry;

		/// <summary>
		/// This is the field ServContNo
		/// </summary>
		public static int ServContNo;

		/// <summary>
		/// This is the field ServTerm
		/// </summary>
		public static int ServTerm;

		/// <summary>
		/// This is the field ServExpiry
		/// </summary>
		public static int ServExpiry;

		/// <summary>
		/// This is the field LastService
		/// </summary>
		public static int LastService;

		/// <summary>
		/// This is the field NextService
		/// </summary>
		public static int NextService;

		/// <summary>
		/// This is the field Result
		/// </summary>
		public static int Result;

		/// <summary>
		/// This is the field SupporterID
		/// </summary>
		public static int SupporterID;

		/// <summary>
		/// This is the field ContactDate
		/// </summary>
		public static int ContactDate;

		/// <summary>
		/// This is the field FreeK1
		/// </summary>
		public static int FreeK1;

		/// <summary>
		/// This is the field FreeK2
		/// </summary>
		public static int FreeK2;

		/// <summary>
		/// This is the field FreeK3
		/// </summary>
		public static int FreeK3;

		/// <summary>
		/// This is the field FreeC1
		/// </summary>
		public static int FreeC1;

		/// <summary>
		/// This is the field FreeC2
		/// </summary>
		public static int FreeC2;

		/// <summary>
		/// This is the field FreeC3
		/// </summary>
		public static int FreeC3;

		/// <summary>
		/// This is the field FreeN1
		/// </summary>
		public static int FreeN1;

		/// <summary>
		/// This is the field FreeN2
		/// </summary>
		public static int FreeN2;

		/// <summary>
		/// This is the field FreeN3
		/// </summary>
		public static int FreeN3;

		/// <summary>
		/// This is the field FreeD1
		/// </summary>
		public static int FreeD1;

		/// <summary>
		/// This is the field FreeD2
		/// </summary>
		public static int FreeD2;

		/// <summary>
		/// This is the field FreeD3
		/// </summary>
		public static int FreeD3;

		/// <summary>
		/// This is the field FreeL1
		/// </summary>
		public static int FreeL1;

		/// <summary>
		/// This is the field FreeL2
		/// </summary>
		public static int FreeL2;

		/// <summary>
		/// This is the field FreeL3
		/// </summary>
		public static int FreeL3;

		/// <summary>
		/// This is the field PeGrp
		/// </summary>
		public static int PeGrp;

		/// <summary>
		/// This is the field PeNo
		/// </summary>
		public static int PeNo;

		/// <summary>
		/// This is the field New
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// This is the field Upd
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// This is the field DelCd
		/// </summary>
		public const int DelCd = 4013;

		/// <summary>
		/// This is the field Astnr
		/// </summary>
		public const int Astnr = 4012;

		/// <summary>
		/// This is the field CmCd
		/// </summary>
		public const int CmCd = 4014;

		/// <summary>
		/// This is the field OpportunityStatNo
		/// </summary>
		public static int OpportunityStatNo;

		/// <summary>
		/// This is the field OpportunitySeqNo
		/// </summary>
		public static int OpportunitySeqNo;

		/// <summary>
		/// This is the field Currency
		/// </summary>
		public const int Currency = 4005;

		/// <summary>
		/// This is the field FreeDec1
		/// </summary>
		public static int FreeDec1;

		/// <summary>
		/// This is the field FreeDec2
		/// </summary>
		public static int FreeDec2;

		/// <summary>
		/// This is the field FreeDec3
		/// </summary>
		public static int FreeDec3;

		/// <summary>
		/// This is the field FreeP1
		/// </summary>
		public static int FreeP1;

		/// <summary>
		/// This is the field FreeP2
		/// </summary>
		public static int FreeP2;

		/// <summary>
		/// This is the field FreeP3
		/// </summary>
		public static int FreeP3;

		/// <summary>
		/// This is the field FreeN4
		/// </summary>
		public static int FreeN4;

		/// <summary>
		/// This is the field FreeN5
		/// </summary>
		public static int FreeN5;

		/// <summary>
		/// This is the field FreeC4
		/// </summary>
		public static int FreeC4;

		/// <summary>
		/// This is the field FreeC5
		/// </summary>
		public static int FreeC5;

		/// <summary>
		/// This is the field FreeD4
		/// </summary>
		public static int FreeD4;

		/// <summary>
		/// This is the field FreeD5
		/// </summary>
		public static int FreeD5;

		/// <summary>
		/// This is the field FreeK4
		/// </summary>
		public static int FreeK4;

		/// <summary>
		/// This is the field FreeK5
		/// </summary>
		public static int FreeK5;

		/// <summary>
		/// This is the field FreeDec4
		/// </summary>
		public static int FreeDec4;

		/// <summary>
		/// This is the field FreeDec5
		/// </summary>
		public static int FreeDec5;

		/// <summary>
		/// This is the field FreeP4
		/// </summary>
		public static int FreeP4;

		/// <summary>
		/// This is the field FreeP5
		/// </summary>
		public static int FreeP5;

		/// <summary>
		/// This is the field CoGrp
		/// </summary>
		public static int CoGrp;

		/// <summary>
		/// This is the field CoNo
		/// </summary>
		public static int CoNo;

		/// <summary>
		/// This is the field HeadExtKey
		/// </summary>
		public static int HeadExtKey;

		/// <summary>
		/// This is the field Document1
		/// </summary>
		public static int Document1;

		/// <summary>
		/// This is the field Document2
		/// </summary>
		public static int Document2;

		/// <summary>
		/// This is the field SalesRepGrpID
		/// </summary>
		public static int SalesRepGrpID;

		/// <summary>
		/// This is the field SupporterGrpID
		/// </summary>
		public static int SupporterGrpID;

		/// <summary>
		/// This is the field SalesRep
		/// </summary>
		public static int SalesRep;

		/// <summary>
		/// This is the field Supporter
		/// </summary>
		public static int Supporter;

		/// <summary>
		/// This is the field SalesRepGrp
		/// </summary>
		public static int SalesRepGrp;

		/// <summary>
		/// This is the field SupporterGrp
		/// </summary>
		public static int SupporterGrp;

		/// <summary>
		/// This is the field Opportunity
		/// </summary>
		public static int Opportunity;

		/// <summary>
		/// This is the field InstBaseStatNo
		/// </summary>
		public static int InstBaseStatNo;

		/// <summary>
		/// This is the field InstBaseSeqNo
		/// </summary>
		public static int InstBaseSeqNo;

		/// <summary>
		/// This is the field InstBase
		/// </summary>
		public static int InstBase;

		/// <summary>
		/// This is the field CoGrp2
		/// </summary>
		public static int CoGrp2;

		/// <summary>
		/// This is the field CoNo2
		/// </summary>
		public static int CoNo2;

		/// <summary>
		/// This is the field PeGrp2
		/// </summary>
		public static int PeGrp2;

		/// <summary>
		/// This is the field PeNo2
		/// </summary>
		public static int PeNo2;

		/// <summary>
		/// This is the field Company2
		/// </summary>
		public static int Company2;

		/// <summary>
		/// This is the field Person2
		/// </summary>
		public static int Person2;

		/// <summary>
		/// This is the field NewTime
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// This is the field UpdTime
		/// </summary>
		public const int UpdTime = 4016;
	}
}
