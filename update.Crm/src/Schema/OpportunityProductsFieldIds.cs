namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("Y5")]
	public static class OpportunityProductsFieldIds
	{

        ///<summary>"CoGrp", "CoGrp", ""</summary> 
        public const int CoGrp = 0;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public const int CoNo = 1;

        ///<summary>"OpportunityStatNo", "OpportunityStatNo", ""</summary>
        public const int OpportunityStatNo = 2;

        ///<summary>"OpportunitySeqNo", "OpportunitySeqNo", ""</summary>
        public const int OpportunitySeqNo = 3;

        ///<summary>"ProdValue", "ProdValue", ""</summary>
        public const int ProdValue = 6;

        ///<summary>"WtdProdValue", "WtdProdValue", ""</summary>
        public const int WtdProdValue = 7;

        ///<summary>"ProbabilityP", "ProbabilityP", ""</summary>
        public const int ProbabilityP = 8;

        ///<summary>"InvProbP", "InvProbP", ""</summary>
        public const int InvProbP = 9;

        ///<summary>"OPWtdProdValue", "OPWtdProdValue", ""</summary>
        public const int OPWtdProdValue = 10;

        ///<summary>"Currency", "4005", ""</summary>
        public const int Currency = 4005;

        ///<summary>"FreeK1", "FreeK1", ""</summary>
        public const int FreeK1 = 14;

        ///<summary>"FreeK2", "FreeK2", ""</summary>
        public const int FreeK2 = 15;

        ///<summary>"FreeK3", "FreeK3", ""</summary>
        public const int FreeK3 = 16;

        ///<summary>"FreeC1", "FreeC1", ""</summary>
        public const int FreeC1 = 17;

        ///<summary>"FreeC2", "FreeC2", ""</summary>
        public const int FreeC2 = 18;

        ///<summary>"FreeC3", "FreeC3", ""</summary>
        public const int FreeC3 = 19;

        ///<summary>"FreeN1", "FreeN1", ""</summary>
        public const int FreeN1 = 20;

        ///<summary>"FreeN2", "FreeN2", ""</summary>
        public const int FreeN2 = 21;

        ///<summary>"FreeN3", "FreeN3", ""</summary>
        public const int FreeN3 = 22;

        ///<summary>"FreeD1", "FreeD1", ""</summary>
        public const int FreeD1 = 23;

        ///<summary>"FreeD2", "FreeD2", ""</summary>
        public const int FreeD2 = 24;

        ///<summary>"FreeD3", "FreeD3", ""</summary>
        public const int FreeD3 = 25;

        ///<summary>"FreeL1", "FreeL1", ""</summary>
        public const int FreeL1 = 26;

        ///<summary>"FreeL2", "FreeL2", ""</summary>
        public const int FreeL2 = 27;

        ///<summary>"FreeL3", "FreeL3", ""</summary>
        public const int FreeL3 = 28;

        ///<summary>"FreeDec1", "FreeDec1", ""</summary>
        public const int FreeDec1 = 29;

        ///<summary>"FreeDec2", "FreeDec2", ""</summary>
        public const int FreeDec2 = 30;

        ///<summary>"FreeDec3", "FreeDec3", ""</summary>
        public const int FreeDec3 = 31;

        ///<summary>"FreeP1", "FreeP1", ""</summary>
        public const int FreeP1 = 32;

        ///<summary>"FreeP2", "FreeP2", ""</summary>
        public const int FreeP2 = 33;

        ///<summary>"FreeP3", "FreeP3", ""</summary>
        public const int FreeP3 = 34;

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

        ///<summary>"ProdValue2C", "ProdValue2C", ""</summary>
        public const int ProdValue2C = 42;

        ///<summary>"WtdProdValue2C", "WtdProdValue2C", ""</summary>
        public const int WtdProdValue2C = 43;

        ///<summary>"OPWtdProdValue2C", "OPWtdProdValue2C", ""</summary>
        public const int OPWtdProdValue2C = 44;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
