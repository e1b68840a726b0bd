namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("V3")]
	public static class PresentationFieldIds
	{

        ///<summary>"CompanyStatNo", "CompanyStatNo", ""</summary>
        public const int CompanyStatNo = 0;

        ///<summary>"CompanySeqNo", "CompanySeqNo", ""</summary>
        public const int CompanySeqNo = 1;

        ///<summary>"PersonStatNo", "PersonStatNo", ""</summary>
        public const int PersonStatNo = 2;

        ///<summary>"PersonSeqNo", "PersonSeqNo", ""</summary>
        public const int PersonSeqNo = 3;

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 4;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 5;

        ///<summary>"TopicStatNo", "TopicStatNo", ""</summary>
        public const int TopicStatNo = 6;

        ///<summary>"TopicSeqNo", "TopicSeqNo", ""</summary>
        public const int TopicSeqNo = 7;

        ///<summary>"Rating", "Rating", ""</summary>
        public const int Rating = 8;

        ///<summary>"TenantNo", "4003", ""</summary>
        public const int TenantNo = 4003;

        ///<summary>"Company", "Company", ""</summary>
        public const int Company = 10;

        ///<summary>"Person", "Person", ""</summary>
        public const int Person = 11;

        ///<summary>"Topic", "Topic", ""</summary>
        public const int Topic = 12;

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
