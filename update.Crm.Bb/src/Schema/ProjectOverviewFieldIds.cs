using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("OU", Vertical = VerticalType.Bb)]
	public static class ProjectOverviewFieldIds
	{
		public const int QtyPlanempty = 0;
		public const int QtyPlanpos = 1;
		public const int QtyPlanneg = 2;
		public const int QtyPlannproc = 3;
		public const int QtyPlannreal = 4;
		public const int QtyPlancurr = 5;
		public const int OrdValPlanempty = 6;
		public const int OrdValPlanpos = 7;
		public const int OrdValPlanneg = 8;
		public const int OrdValPlannproc = 9;
		public const int OrdValPlannreal = 10;
		public const int OrdValPlancurr = 11;
		public const int QtyPermempty = 12;
		public const int QtyPermpos = 13;
		public const int QtyPermneg = 14;
		public const int QtyPermnproc = 15;
		public const int QtyPermnreal = 16;
		public const int QtyPermcurr = 17;
		public const int OrdValPermempty = 18;
		public const int OrdValPermpos = 19;
		public const int OrdValPermneg = 20;
		public const int OrdValPermnproc = 21;
		public const int OrdValPermnreal = 22;
		public const int OrdValPermcurr = 23;
		public const int QtyTendempty = 24;
		public const int QtyTendpos = 25;
		public const int QtyTendneg = 26;
		public const int QtyTendnproc = 27;
		public const int QtyTendnreal = 28;
		public const int QtyTendcurr = 29;
		public const int OrdValTendempty = 30;
		public const int OrdValTendpos = 31;
		public const int OrdValTendneg = 32;
		public const int OrdValTendnproc = 33;
		public const int OrdValTendnreal = 34;
		public const int OrdValTendcurr = 35;
		public const int QtyAwardempty = 36;
		public const int QtyAwardpos = 37;
		public const int QtyAwardneg = 38;
		public const int QtyAwardnproc = 39;
		public const int QtyAwardnreal = 40;
		public const int QtyAwardcurr = 41;
		public const int OrdValAwardempty = 42;
		public const int OrdValAwardpos = 43;
		public const int OrdValAwardneg = 44;
		public const int OrdValAwardnproc = 45;
		public const int OrdValAwardnreal = 46;
		public const int OrdValAwardcurr = 47;
		public const int QtySumempty = 48;
		public const int QtySumpos = 49;
		public const int QtySumneg = 50;
		public const int QtySumnproc = 51;
		public const int QtySumnreal = 52;
		public const int QtySumcurr = 53;
		public const int OrdValSumempty = 54;
		public const int OrdValSumpos = 55;
		public const int OrdValSumneg = 56;
		public const int OrdValSumnproc = 57;
		public const int OrdValSumnreal = 58;
		public const int OrdValSumcurr = 59;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		public const int Currency = 4005;
		public const int CoGrp = 66;
		public const int CoNo = 67;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
