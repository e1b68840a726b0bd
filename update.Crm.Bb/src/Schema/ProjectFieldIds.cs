using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("PJ", Vertical = VerticalType.Bb)]
	public static class ProjectFieldIds
	{
		public const int StatNo = 0;
		public const int SeqNo = 1;
		public const int RequestDate = 2;
		public const int ProjType = 3;
		public const int Project = 4;
		public const int Country = 5;
		public const int ZipCode = 6;
		public const int Postcode = 7;
		public const int City = 8;
		public const int Street = 9;
		public const int RepID = 10;
		public const int OfficeAgentID = 11;
		public const int ProjManagerID = 12;
		public const int ProjStatus = 13;
		public const int ProvAwardDate = 14;
		public const int ProvDelivDate = 15;
		public const int ProbabilityP = 16;
		public const int ContactDate = 17;
		public const int OfferStatNo = 18;
		public const int OfferSeqNo = 19;
		public const int OrderStatNo = 20;
		public const int OrderSeqNo = 21;
		public const int Competitor1 = 22;
		public const int Competitor2 = 23;
		public const int Competitor3 = 24;
		public const int Price1 = 25;
		public const int Price2 = 26;
		public const int Price3 = 27;
		public const int ProjTotal = 28;
		public const int Probabilit1 = 29;
		public const int Probabilit2 = 30;
		public const int Probabilit3 = 31;
		public const int ABC = 32;
		public const int Document1 = 33;
		public const int Document2 = 34;
		public const int Text = 35;
		public const int FreeK1 = 36;
		public const int FreeK2 = 37;
		public const int FreeK3 = 38;
		public const int FreeC1 = 39;
		public const int FreeC2 = 40;
		public const int FreeC3 = 41;
		public const int FreeN1 = 42;
		public const int FreeN2 = 43;
		public const int FreeN3 = 44;
		public const int FreeD1 = 45;
		public const int FreeD2 = 46;
		public const int FreeD3 = 47;
		public const int FreeL1 = 48;
		public const int FreeL2 = 49;
		public const int FreeL3 = 50;
		public const int Company = 51;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		public const int Currency = 4005;
		public const int FreeDec1 = 58;
		public const int FreeDec2 = 59;
		public const int FreeDec3 = 60;
		public const int FreeP1 = 61;
		public const int FreeP2 = 62;
		public const int FreeP3 = 63;
		public const int CoGrp = 64;
		public const int CoNo = 65;
		public const int RepGrpID = 66;
		public const int OfficeAgentGrpID = 67;
		public const int ProjManagerGrpID = 68;
		public const int Rep = 69;
		public const int OfficeAgent = 70;
		public const int ProjManager = 71;
		public const int RepGrp = 72;
		public const int OfficeAgentGrp = 73;
		public const int ProjManagerGrp = 74;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
