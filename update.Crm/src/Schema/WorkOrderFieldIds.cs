using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("AF")]
	public static class WorkOrderFieldIds
	{
		public const int CoGrp = 0;
		public const int CoNo = 1;
		public const int PeGrp = 2;
		public const int PeNo = 3;
		public const int StatNo = 4;
		public const int SeqNo = 5;
		public const int ActivityStatNo = 6;
		public const int ActivitySeqNo = 7;
		public const int WorkOrderStart = 8;
		public const int WorkOrderEnd = 9;
		public const int WorkOrderType = 10;
		public const int WorkOrderFormat = 11;
		public const int Priority = 12;
		public const int ProcessedByID = 13;
		public const int WorkOrderGroupID = 14;
		public const int Done = 15;
		public const int DoneDate = 16;
		public const int CompletedByID = 17;
		public const int Costs = 18;
		public const int Currency = 4005;
		public const int Activity = 20;
		public const int Level = 21;
		public const int Text = 23;
		public const int FreeK1 = 24;
		public const int FreeK2 = 25;
		public const int FreeK3 = 26;
		public const int FreeC1 = 27;
		public const int FreeC2 = 28;
		public const int FreeC3 = 29;
		public const int FreeDec1 = 30;
		public const int FreeDec2 = 31;
		public const int FreeDec3 = 32;
		public const int FreeN1 = 33;
		public const int FreeN2 = 34;
		public const int FreeN3 = 35;
		public const int FreeP1 = 36;
		public const int FreeP2 = 37;
		public const int FreeP3 = 38;
		public const int FreeD1 = 39;
		public const int FreeD2 = 40;
		public const int FreeD3 = 41;
		public const int FreeL1 = 42;
		public const int FreeL2 = 43;
		public const int FreeL3 = 44;
		public const int Company = 48;
		public const int Person = 49;
		public const int ActivityText = 50;
		public const int AF2VCosts = 51;
		public const int AF2VFreeB1 = 52;
		public const int AF2VFreeB2 = 53;
		public const int AF2VFreeB3 = 54;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		public const int ActR1 = 60;
		public const int ActR2 = 61;
		public const int ActR3 = 62;
		public const int ActR4 = 63;
		public const int ActR5 = 64;
		public const int ProcessedByGrpID = 65;
		public const int CompletedByGrpID = 66;
		public const int ProcessedBy = 67;
		public const int CompletedBy = 68;
		public const int ProcessedByGrp = 69;
		public const int CompletedByGrp = 70;
		public const int Document1 = 71;
		public const int Document2 = 72;
		public const int SurvQuest = 73;
		public const int SurvDate = 74;
		public const int Todo = 75;
		public const int MandWorkOrd = 76;
		public const int WorkOrderGroup = 77;
		public const int RefActivity = 78;
		public const int CampaignStatNo = 79;
		public const int CampaignSeqNo = 80;
		public const int Campaign = 81;
		public const int QuestionnaireStatNo = 82;
		public const int QuestionnaireSeqNo = 83;
		public const int SalesCycleStatNo = 84;
		public const int SalesCycleSeqNo = 85;
		public const int SalesCycle = 86;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
