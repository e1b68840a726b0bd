using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("PO", Vertical = VerticalType.Bb)]
	public static class PotentialFieldIds
	{
		public static int Year;
		public const int ProdGrp = 1;
		public const int ClientPotential = 2;
		public static int OwnPotential;
		public static int Competition;
		public static int Revenue;
		public static int Discnt;
		public static int Margin;
		public static int MarginP;
		[FieldId("PO", "Potential-Sales")]
		public static int PotentialSales;
		[FieldId("PO", "Sales-Discount")]
		public static int SalesDiscount;
		public static int Costs;
		public static int Competitor;
		public static int Competitor2;
		public static int Competitor3;
		public static int Objection;
		public static int Objection2;
		public static int Objection3;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;

		public static int CoGrp;
		public static int CoNo;
		public const int Department = 25;
		public const int Currency = 4005;
		public const int PrevYrRev = 27;
		public const int RevenuePlan = 28;
		public const int ActualRev = 29;
		public const int RevDevPrevYr = 30;
		public const int RevDevYTD = 31;
		public const int QtyPrevYr = 32;
		public const int ProjQty = 33;
		public const int ActQty = 34;
		public const int QtyDevPrevYr = 35;
		public const int QtyDevYTD = 36;
		public const int MarginRealised = 37;
		public const int PrevYrMargin = 38;
		public const int FirstQtrProj = 39;
		public const int SecondQtrProj = 40;
		public const int ThirdQtrProj = 41;
		public const int FourthQtrProj = 42;
		public const int PotentialQty = 43;
		public const int PlanRevActRev = 44;
		public const int ProjectRev = 45;
		public const int UserGr1 = 46;
		public const int UserGr2 = 47;
		public const int UserGr3 = 48;
		public const int UserGr4 = 49;
		public const int UserNr1 = 50;
		public const int UserNr2 = 51;
		public const int UserNr3 = 52;
		public const int UserNr4 = 53;
		public const int User1 = 54;
		public const int User2 = 55;
		public const int User3 = 56;
		public const int User4 = 57;
		public const int UserSelField1 = 58;
		public const int UserSelField2 = 59;
		public const int UserSelField3 = 60;
		public const int UserSelField4 = 61;
		public const int CompetUserGr1 = 62;
		public const int CompetUserGr2 = 63;
		public const int CompetUserGr3 = 64;
		public const int CompetUserNr1 = 65;
		public const int CompetUserNr2 = 66;
		public const int CompetUserNr3 = 67;
		public const int CompetUser1 = 68;
		public const int CompetUser2 = 69;
		public const int CompetUser3 = 70;
		public const int CompetUserSelFld1 = 71;
		public const int CompetUserSelFld2 = 72;
		public const int CompetUserSelFld3 = 73;
		public const int CompetShare1 = 74;
		public const int CompetShare2 = 75;
		public const int CompetShare3 = 76;
		public const int PotShareSales1 = 77;
		public const int PotShareSales2 = 78;
		public const int PotShareSales3 = 79;
		public const int PotShareQty1 = 80;
		public const int PotShareQty2 = 81;
		public const int PotShareQty3 = 82;
		public const int FreeK1 = 83;
		public const int FreeK2 = 84;
		public const int FreeK3 = 85;
		public const int FreeC1 = 86;
		public const int FreeC2 = 87;
		public const int FreeC3 = 88;
		public const int FreeN1 = 89;
		public const int FreeN2 = 90;
		public const int FreeN3 = 91;
		public const int FreeD1 = 92;
		public const int FreeD2 = 93;
		public const int FreeD3 = 94;
		public const int FreeL1 = 95;
		public const int FreeL2 = 96;
		public const int FreeL3 = 97;
		public const int FreeDec1 = 98;
		public const int FreeDec2 = 99;
		public const int FreeDec3 = 100;
		public const int FreeP1 = 101;
		public const int FreeP2 = 102;
		public const int FreeP3 = 103;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
