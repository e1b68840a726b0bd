using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("OP", Vertical = VerticalType.Bb)]
	public static class ProductsFieldIds
	{
		public const int ProdGrp = 0;
		public const int Quantity = 1;
		public const int UnitPrice = 2;
		public const int Unit = 3;
		public const int TenderType = 4;
		public const int Material = 5;
		public const int Product = 6;
		public const int DeliveryDate = 7;
		public const int Closed = 8;
		public const int CompletDate = 9;
		public const int Model = 10;
		public const int Design = 11;
		public const int Reference = 12;
		public const int Lostto = 13;
		public const int FreeK1 = 14;
		public const int FreeK2 = 15;
		public const int FreeK3 = 16;
		public const int FreeC1 = 17;
		public const int FreeC2 = 18;
		public const int FreeC3 = 19;
		public const int FreeN1 = 20;
		public const int FreeN2 = 21;
		public const int FreeN3 = 22;
		public const int Text = 23;
		public const int PosNo = 24;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		public const int Currency = 4005;
		public const int FreeD1 = 31;
		public const int FreeD2 = 32;
		public const int FreeD3 = 33;
		public const int FreeL1 = 34;
		public const int FreeL2 = 35;
		public const int FreeL3 = 36;
		public const int FreeDec1 = 37;
		public const int FreeDec2 = 38;
		public const int FreeDec3 = 39;
		public const int FreeP1 = 40;
		public const int FreeP2 = 41;
		public const int FreeP3 = 42;
		public const int Department = 43;
		public const int RepID = 44;
		public const int Rep2ID = 45;
		public const int Document = 46;
		public const int Revenue = 47;
		public const int ProjStno = 48;
		public const int ProjNo = 49;
		public const int RepGrpID = 50;
		public const int Rep2GrpID = 51;
		public const int Rep = 52;
		public const int Rep2 = 53;
		public const int RepGrp = 54;
		public const int Rep2Grp = 55;
		public const int StatNo = 56;
		public const int SeqNo = 57;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
