namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("Y1")]
	public static class OpportunityFieldIds
	{

        ///<summary>"CoGrp", "CoGrp", ""</summary> 
        public const int CoGrp = 0;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public const int CoNo = 1;

        ///<summary>"PeGrp", "PeGrp", ""</summary> 
        public const int PeGrp = 2;

        ///<summary>"PeNo", "PeNo", ""</summary>
        public const int PeNo = 3;

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 4;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 5;

        ///<summary>"Opportunity", "Opportunity", ""</summary>
        public const int Opportunity = 6;

        ///<summary>"OPForm", "OP Form", ""</summary>
        public const int OPForm = 7;

        ///<summary>"OPType", "OP Type", ""</summary>
        public const int OPType = 8;

        ///<summary>"Level", "Level", ""</summary>
        public const int Level = 9;

        ///<summary>"ManagerID", "Falls der Verkaufszyklus der manager.ID entspricht, dann hier den manager.ID angeben.", ""</summary>
        public const int ManagerID = 10;

        ///<summary>"ActManagerID", "Manager in charge of the account", ""</summary>
        public const int ActManagerID = 11;

        ///<summary>"RepID", "If the OP is assigned to a representative enter the rep.id", ""</summary>
        public const int RepID = 12;

        ///<summary>"ProjManagerID", "Falls der Verkaufszyklus dem eines Projektmanagers entspricht, dann den manager.ID angeben.", ""</summary>
        public const int ProjManagerID = 13;

        ///<summary>"GroupID", "GroupID", ""</summary>
        public const int GroupID = 14;

        ///<summary>"Priority", "Priority", ""</summary>
        public const int Priority = 15;

        ///<summary>"Status", "Status", ""</summary>
        public const int Status = 16;

        ///<summary>"ABC", "ABC", ""</summary>
        public const int ABC = 17;

        ///<summary>"ProdGr1", "ProdGr1", ""</summary>
        public const int ProdGr1 = 18;

        ///<summary>"ProdGr2", "ProdGr2", ""</summary>
        public const int ProdGr2 = 19;

        ///<summary>"ProdGr3", "ProdGr3", ""</summary>
        public const int ProdGr3 = 20;

        ///<summary>"ProdGr4", "ProdGr4", ""</summary>
        public const int ProdGr4 = 21;

        ///<summary>"ProdGr5", "ProdGr5", ""</summary>
        public const int ProdGr5 = 22;

        ///<summary>"Product1", "Product1", ""</summary>
        public const int Product1 = 23;

        ///<summary>"Product2", "Product2", ""</summary>
        public const int Product2 = 24;

        ///<summary>"Product3", "Product3", ""</summary>
        public const int Product3 = 25;

        ///<summary>"Product4", "Product4", ""</summary>
        public const int Product4 = 26;

        ///<summary>"Product5", "Product5", ""</summary>
        public const int Product5 = 27;

        ///<summary>"Value1", "Value1", ""</summary>
        public const int Value1 = 28;

        ///<summary>"Value2", "Value2", ""</summary>
        public const int Value2 = 29;

        ///<summary>"Value3", "Value3", ""</summary>
        public const int Value3 = 30;

        ///<summary>"Value4", "Value4", ""</summary>
        public const int Value4 = 31;

        ///<summary>"Value5", "Value5", ""</summary>
        public const int Value5 = 32;

        ///<summary>"BudgCurrYr", "BudgCurrYr", ""</summary>
        public const int BudgCurrYr = 33;

        ///<summary>"BudgNextYr", "BudgNextYr", ""</summary>
        public const int BudgNextYr = 34;

        ///<summary>"Value", "Value", ""</summary>
        public const int Value = 35;

        ///<summary>"Currency", "4005", ""</summary>
        public const int Currency = 4005;

        ///<summary>"ProbabilityP", "ProbabilityP", ""</summary>
        public const int ProbabilityP = 37;

        ///<summary>"InvProbP", "InvProbP", ""</summary>
        public const int InvProbP = 38;

        ///<summary>"Completion", "Completion", ""</summary>
        public const int Completion = 39;

        ///<summary>"Evaluation", "Evaluation", ""</summary>
        public const int Evaluation = 40;

        ///<summary>"ParticipantEvaluation", "ParticipantEvaluation", ""</summary>
        public const int ParticipantEvaluation = 41;

        ///<summary>"Closed", "Closed", ""</summary>
        public const int Closed = 42;

        ///<summary>"CompletDate", "CompletDate", ""</summary>
        public const int CompletDate = 43;

        ///<summary>"Reason", "Reason", ""</summary>
        public const int Reason = 44;

        ///<summary>"Document1", "Document1", ""</summary>
        public const int Document1 = 45;

        ///<summary>"Document2", "Document2", ""</summary>
        public const int Document2 = 46;

        ///<summary>"Document3", "Document3", ""</summary>
        public const int Document3 = 47;

        ///<summary>"Document4", "Document4", ""</summary>
        public const int Document4 = 48;

        ///<summary>"Document5", "Document5", ""</summary>
        public const int Document5 = 49;

        ///<summary>"CoPe", "CoPe", ""</summary>
        public const int CoPe = 50;

        ///<summary>"Text", "Text", ""</summary>
        public const int Text = 51;

        ///<summary>"OffValue1", "OffValue1", ""</summary>
        public const int OffValue1 = 54;

        ///<summary>"OffValue2", "OffValue2", ""</summary>
        public const int OffValue2 = 55;

        ///<summary>"OffValue3", "OffValue3", ""</summary>
        public const int OffValue3 = 56;

        ///<summary>"OffValue4", "OffValue4", ""</summary>
        public const int OffValue4 = 57;

        ///<summary>"OffValue5", "OffValue5", ""</summary>
        public const int OffValue5 = 58;

        ///<summary>"Envir11", "Envir11", ""</summary>
        public const int Envir11 = 59;

        ///<summary>"Envir12", "Envir12", ""</summary>
        public const int Envir12 = 60;

        ///<summary>"Envir13", "Envir13", ""</summary>
        public const int Envir13 = 61;

        ///<summary>"Envir21", "Envir21", ""</summary>
        public const int Envir21 = 62;

        ///<summary>"Envir22", "Envir22", ""</summary>
        public const int Envir22 = 63;

        ///<summary>"Envir23", "Envir23", ""</summary>
        public const int Envir23 = 64;

        ///<summary>"FreeK1", "FreeK1", ""</summary>
        public const int FreeK1 = 65;

        ///<summary>"FreeK2", "FreeK2", ""</summary>
        public const int FreeK2 = 66;

        ///<summary>"FreeK3", "FreeK3", ""</summary>
        public const int FreeK3 = 67;

        ///<summary>"FreeC1", "FreeC1", ""</summary>
        public const int FreeC1 = 68;

        ///<summary>"FreeC2", "FreeC2", ""</summary>
        public const int FreeC2 = 69;

        ///<summary>"FreeC3", "FreeC3", ""</summary>
        public const int FreeC3 = 70;

        ///<summary>"FreeC4", "FreeC4", ""</summary>
        public const int FreeC4 = 71;

        ///<summary>"FreeC5", "FreeC5", ""</summary>
        public const int FreeC5 = 72;

        ///<summary>"FreeC6", "FreeC6", ""</summary>
        public const int FreeC6 = 73;

        ///<summary>"FreeC7", "FreeC7", ""</summary>
        public const int FreeC7 = 74;

        ///<summary>"FreeC8", "FreeC8", ""</summary>
        public const int FreeC8 = 75;

        ///<summary>"FreeC9", "FreeC9", ""</summary>
        public const int FreeC9 = 76;

        ///<summary>"FreeC10", "FreeC10", ""</summary>
        public const int FreeC10 = 77;

        ///<summary>"FreeC11", "FreeC11", ""</summary>
        public const int FreeC11 = 78;

        ///<summary>"FreeC12", "FreeC12", ""</summary>
        public const int FreeC12 = 79;

        ///<summary>"FreeC13", "FreeC13", ""</summary>
        public const int FreeC13 = 80;

        ///<summary>"FreeC14", "FreeC14", ""</summary>
        public const int FreeC14 = 81;

        ///<summary>"FreeC15", "FreeC15", ""</summary>
        public const int FreeC15 = 82;

        ///<summary>"FreeC16", "FreeC16", ""</summary>
        public const int FreeC16 = 83;

        ///<summary>"FreeC17", "FreeC17", ""</summary>
        public const int FreeC17 = 84;

        ///<summary>"FreeC18", "FreeC18", ""</summary>
        public const int FreeC18 = 85;

        ///<summary>"FreeC19", "FreeC19", ""</summary>
        public const int FreeC19 = 86;

        ///<summary>"FreeC20", "FreeC20", ""</summary>
        public const int FreeC20 = 87;

        ///<summary>"FreeN1", "FreeN1", ""</summary>
        public const int FreeN1 = 88;

        ///<summary>"FreeN2", "FreeN2", ""</summary>
        public const int FreeN2 = 89;

        ///<summary>"FreeN3", "FreeN3", ""</summary>
        public const int FreeN3 = 90;

        ///<summary>"FreeN4", "FreeN4", ""</summary>
        public const int FreeN4 = 91;

        ///<summary>"FreeN5", "FreeN5", ""</summary>
        public const int FreeN5 = 92;

        ///<summary>"FreeN6", "FreeN6", ""</summary>
        public const int FreeN6 = 93;

        ///<summary>"FreeN7", "FreeN7", ""</summary>
        public const int FreeN7 = 94;

        ///<summary>"FreeN8", "FreeN8", ""</summary>
        public const int FreeN8 = 95;

        ///<summary>"FreeN9", "FreeN9", ""</summary>
        public const int FreeN9 = 96;

        ///<summary>"FreeN10", "FreeN10", ""</summary>
        public const int FreeN10 = 97;

        ///<summary>"FreeN11", "FreeN11", ""</summary>
        public const int FreeN11 = 98;

        ///<summary>"FreeN12", "FreeN12", ""</summary>
        public const int FreeN12 = 99;

        ///<summary>"FreeN13", "FreeN13", ""</summary>
        public const int FreeN13 = 100;

        ///<summary>"FreeN14", "FreeN14", ""</summary>
        public const int FreeN14 = 101;

        ///<summary>"FreeN15", "FreeN15", ""</summary>
        public const int FreeN15 = 102;

        ///<summary>"FreeN16", "FreeN16", ""</summary>
        public const int FreeN16 = 103;

        ///<summary>"FreeN17", "FreeN17", ""</summary>
        public const int FreeN17 = 104;

        ///<summary>"FreeN18", "FreeN18", ""</summary>
        public const int FreeN18 = 105;

        ///<summary>"FreeN19", "FreeN19", ""</summary>
        public const int FreeN19 = 106;

        ///<summary>"FreeN20", "FreeN20", ""</summary>
        public const int FreeN20 = 107;

        ///<summary>"FreeD1", "FreeD1", ""</summary>
        public const int FreeD1 = 108;

        ///<summary>"FreeD2", "FreeD2", ""</summary>
        public const int FreeD2 = 109;

        ///<summary>"FreeD3", "FreeD3", ""</summary>
        public const int FreeD3 = 110;

        ///<summary>"FreeD4", "FreeD4", ""</summary>
        public const int FreeD4 = 111;

        ///<summary>"FreeD5", "FreeD5", ""</summary>
        public const int FreeD5 = 112;

        ///<summary>"FreeD6", "FreeD6", ""</summary>
        public const int FreeD6 = 113;

        ///<summary>"FreeD7", "FreeD7", ""</summary>
        public const int FreeD7 = 114;

        ///<summary>"FreeD8", "FreeD8", ""</summary>
        public const int FreeD8 = 115;

        ///<summary>"FreeD9", "FreeD9", ""</summary>
        public const int FreeD9 = 116;

        ///<summary>"FreeD10", "FreeD10", ""</summary>
        public const int FreeD10 = 117;

        ///<summary>"FreeL1", "FreeL1", ""</summary>
        public const int FreeL1 = 118;

        ///<summary>"FreeL2", "FreeL2", ""</summary>
        public const int FreeL2 = 119;

        ///<summary>"FreeL3", "FreeL3", ""</summary>
        public const int FreeL3 = 120;

        ///<summary>"FreeDec1", "FreeDec1", ""</summary>
        public const int FreeDec1 = 121;

        ///<summary>"FreeDec2", "FreeDec2", ""</summary>
        public const int FreeDec2 = 122;

        ///<summary>"FreeDec3", "FreeDec3", ""</summary>
        public const int FreeDec3 = 123;

        ///<summary>"FreeP1", "FreeP1", ""</summary>
        public const int FreeP1 = 124;

        ///<summary>"FreeP2", "FreeP2", ""</summary>
        public const int FreeP2 = 125;

        ///<summary>"FreeP3", "FreeP3", ""</summary>
        public const int FreeP3 = 126;

        ///<summary>"Supplier", "Supplier", ""</summary>
        public const int Supplier = 127;

        ///<summary>"Supplier2", "Supplier2", ""</summary>
        public const int Supplier2 = 128;

        ///<summary>"Supplier3", "Supplier3", ""</summary>
        public const int Supplier3 = 129;

        ///<summary>"Producer", "Producer", ""</summary>
        public const int Producer = 130;

        ///<summary>"Manufacturer 2", "Manufacturer 2", ""</summary>
        public const int Manufacturer2 = 131;

        ///<summary>"Manufacturer 3", "Manufacturer 3 ", ""</summary>
        public const int Manufacturer3 = 132;

        ///<summary>"Department", "Department", ""</summary>
        public const int Department = 133;

        ///<summary>"Related Product", "Related Product", ""</summary>
        public const int RelatedProduct = 134;

        ///<summary>"SuppEquip1", "SuppEquip1", ""</summary>
        public const int SuppEquip1 = 135;

        ///<summary>"SuppEquip2", "SuppEquip2", ""</summary>
        public const int SuppEquip2 = 136;

        ///<summary>"SuppEquip3", "SuppEquip3", ""</summary>
        public const int SuppEquip3 = 137;

        ///<summary>"SuppEquip4", "SuppEquip4", ""</summary>
        public const int SuppEquip4 = 138;

        ///<summary>"SuppEquip5", "SuppEquip5", ""</summary>
        public const int SuppEquip5 = 139;

        ///<summary>"New", "4010", ""</summary>
        public const int New = 4010;

        ///<summary>"Upd", "4011", ""</summary>
        public const int Upd = 4011;

        ///<summary>"DelCd", "4013", ""</summary>
        public const int DelCd = 4013;

        ///<summary>"Astnr", "4012", ""</summary>
        public const int Astnr = 4012;

        ///<summary>"CmCd", "4014", ""</summary>
        public const int CmCd = 4014;

        ///<summary>"TotalProdValue", "TotalProdValue", ""</summary>
        public const int TotalProdValue = 145;

        ///<summary>"WtdTotalProdValue", "WtdTotalProdValue", ""</summary>
        public const int WtdTotalProdValue = 146;

        ///<summary>"OPWtdTotalProdValue", "OPWtdTotalProdValue", ""</summary>
        public const int OPWtdTotalProdValue = 147;

        ///<summary>"Y5TotalProdValue", "Y5TotalProdValue", ""</summary>
        public const int Y5TotalProdValue = 148;

        ///<summary>"Y5WtdTotalProdValue", "Y5WtdTotalProdValue", ""</summary>
        public const int Y5WtdTotalProdValue = 149;

        ///<summary>"Y12VTotalProdValue", "Y12VTotalProdValue", ""</summary>
        public const int Y12VTotalProdValue = 150;

        ///<summary>"Y12VWtdTotalProdValue", "Y12VWtdTotalProdValue", ""</summary>
        public const int Y12VWtdTotalProdValue = 151;

        ///<summary>"Y12VOPWtdTotalProdValue", "Y12VOPWtdTotalProdValue", ""</summary>
        public const int Y12VOPWtdTotalProdValue = 152;

        ///<summary>"ManagerGrpID", "ManagerGrpID", ""</summary>
        public const int ManagerGrpID = 153;

        ///<summary>"ActManagerGrpID", "ActManagerGrpID", ""</summary>
        public const int ActManagerGrpID = 154;

        ///<summary>"RepGrpID", "RepGrpID", ""</summary>
        public const int RepGrpID = 155;

        ///<summary>"ProjManagerGrpID", "ProjManagerGrpID", ""</summary>
        public const int ProjManagerGrpID = 156;

        ///<summary>"Manager", "Manager", ""</summary>
        public const int Manager = 157;

        ///<summary>"ActManager", "ActManager", ""</summary>
        public const int ActManager = 158;

        ///<summary>"Representative", "Representative", ""</summary>
        public const int Rep = 159;

        ///<summary>"ProjManager", "ProjManager", ""</summary>
        public const int ProjManager = 160;

        ///<summary>"ManagerGrp", "ManagerGrp", ""</summary>
        public const int ManagerGrp = 161;

        ///<summary>"ActManagerGrp", "ActManagerGrp", ""</summary>
        public const int ActManagerGrp = 162;

        ///<summary>"RepGrp", "RepGrp", ""</summary>
        public const int RepGrp = 163;

        ///<summary>"ProjManagerGrp", "ProjManagerGrp", ""</summary>
        public const int ProjManagerGrp = 164;

        ///<summary>"Company", "Company", ""</summary>
        public const int Company = 165;

        ///<summary>"Person", "Person", ""</summary>
        public const int Person = 166;

        ///<summary>"BudgCurrYr2C", "BudgCurrYr2C", ""</summary>
        public const int BudgCurrYr2C = 167;

        ///<summary>"BudgNextYr2C", "BudgNextYr2C", ""</summary>
        public const int BudgNextYr2C = 168;

        ///<summary>"SalesCycleStatNo", "SalesCycleStatNo", ""</summary>
        public const int SalesCycleStatNo = 169;

        ///<summary>"SalesCycleSeqNo", "SalesCycleSeqNo", ""</summary>
        public const int SalesCycleSeqNo = 170;

        ///<summary>"SalesCycle", "SalesCycle", ""</summary>
        public const int SalesCycle = 171;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
