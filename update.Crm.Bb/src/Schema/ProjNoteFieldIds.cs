using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("ON", Vertical = VerticalType.Bb)]
	public static class ProjNoteFieldIds
	{
		public const int Date = 0;
		public const int RepID = 1;
		public const int InfoType = 2;
		public const int StatNo = 3;
		public const int NSerNo = 4;
		public const int Text = 5;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		public const int FreeK1 = 11;
		public const int FreeK2 = 12;
		public const int FreeK3 = 13;
		public const int FreeC1 = 14;
		public const int FreeC2 = 15;
		public const int FreeC3 = 16;
		public const int FreeN1 = 17;
		public const int FreeN2 = 18;
		public const int FreeN3 = 19;
		public const int FreeD1 = 20;
		public const int FreeD2 = 21;
		public const int FreeD3 = 22;
		public const int FreeL1 = 23;
		public const int FreeL2 = 24;
		public const int FreeL3 = 25;
		public const int FreeDec1 = 26;
		public const int FreeDec2 = 27;
		public const int FreeDec3 = 28;
		public const int FreeP1 = 29;
		public const int FreeP2 = 30;
		public const int FreeP3 = 31;
		public const int ProjStno = 32;
		public const int ProjNo = 33;
		public const int RepGrpID = 34;
		public const int Rep = 35;
		public const int RepGrp = 36;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
