using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("PL", Vertical = VerticalType.Bb)]
	public static class PriceListFieldIds
	{
		public const int ItemNo = 0;
		public const int CorpPriceList = 1;
		public const int ValidFrom = 2;
		public const int Currency = 4005;
		public const int SellingPrice = 4;
		public const int PurchasePrice = 5;
		public const int MinPrice = 6;
		public const int MinQty = 7;
		public const int SpecialPrice = 8;
		public const int SPValidFrom = 9;
		public const int SPValidTo = 10;
		public const int SPRebate = 11;
		public const int PL1stVolumePrice = 12;
		public const int PL2ndVolumePrice = 13;
		public const int PL3rdVolumePrice = 14;
		public const int PL4thVolumePrice = 15;
		public const int PL5thVolumePrice = 16;
		public const int PL6thVolumePrice = 17;
		public const int PL7thVolumePrice = 18;
		public const int PL8thVolumePrice = 19;
		public const int PL9thVolumePrice = 20;
		public const int PL10thVolumePrice = 21;
		public const int PL1stVolumeDscntP = 22;
		public const int PL2ndVolumeDscntP = 23;
		public const int PL3rdVolumeDscntP = 24;
		public const int PL4thVolumeDscntP = 25;
		public const int PL5thVolumeDscntP = 26;
		public const int PL6thVolumeDscntP = 27;
		public const int PL7thVolumeDscntP = 28;
		public const int PL8thVolumeDscntP = 29;
		public const int PL9thVolumeDscntP = 30;
		public const int PL10thVolumeDscntP = 31;
		public const int FreeK1 = 32;
		public const int FreeK2 = 33;
		public const int FreeK3 = 34;
		public const int FreeC1 = 35;
		public const int FreeC2 = 36;
		public const int FreeC3 = 37;
		public const int FreeN1 = 38;
		public const int FreeN2 = 39;
		public const int FreeN3 = 40;
		public const int FreeD1 = 41;
		public const int FreeD2 = 42;
		public const int FreeD3 = 43;
		public const int FreeL1 = 44;
		public const int FreeL2 = 45;
		public const int FreeL3 = 46;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		public const int Country = 52;
		public const int IndivPriceList = 53;
		public const int FreeDec1 = 54;
		public const int FreeDec2 = 55;
		public const int FreeDec3 = 56;
		public const int FreeP1 = 57;
		public const int FreeP2 = 58;
		public const int FreeP3 = 59;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
