namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("F5")]
	public static class PortfolioSectorDescriptonFieldIds
	{

        ///<summary>"QuestionnaireStatNo", "QuestionnaireStatNo", ""</summary>
        public const int QuestionnaireStatNo = 0;

        ///<summary>"QuestionnaireSeqNo", "QuestionnaireSeqNo", ""</summary>
        public const int QuestionnaireSeqNo = 1;

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 2;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 3;

        ///<summary>"ColumnNo", "ColumnNo", ""</summary>
        public const int ColumnNo = 4;

        ///<summary>"RowNo", "RowNo", ""</summary>
        public const int RowNo = 5;

        ///<summary>"GlobalTextsStatNo", "GlobalTextsStatNo", ""</summary>
        public const int GlobalTextsStatNo = 6;

        ///<summary>"GlobalTextsSeqNo", "GlobalTextsSeqNo", ""</summary>
        public const int GlobalTextsSeqNo = 7;

        ///<summary>"GlobalTextsStatNo2", "GlobalTextsStatNo2", ""</summary>
        public const int GlobalTextsStatNo2 = 8;

        ///<summary>"GlobalTextsSeqNo2", "GlobalTextsSeqNo2", ""</summary>
        public const int GlobalTextsSeqNo2 = 9;

        ///<summary>"Classification", "Classification", ""</summary>
        public const int Classification = 10;

        ///<summary>"Color", "Color", ""</summary>
        public const int Color = 11;

        ///<summary>"Name", "Name", ""</summary>
        public const int Name = 12;

        ///<summary>"Result", "Result", ""</summary>
        public const int Result = 13;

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

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
