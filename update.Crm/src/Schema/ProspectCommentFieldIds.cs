namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("I2")]
	public static class ProspectCommentFieldIds
	{

        ///<summary>"CoGrp", "CoGrp", ""</summary>
        public const int CoGrp = 0;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public const int CoNo = 1;

        ///<summary>"PeGrp", "PeGrp", ""</summary>
        public const int PeGrp = 2;

        ///<summary>"PeNo", "PeNo", ""</summary>
        public const int PeNo = 3;

        ///<summary>"ProspectStatNo", "ProspectStatNo", ""</summary>
        public const int ProspectStatNo = 4;

        ///<summary>"ProspectSeqNo", "ProspectSeqNo", ""</summary>
        public const int ProspectSeqNo = 5;

        ///<summary>"Date", "Date", ""</summary>
        public const int Date = 6;

        ///<summary>"Time", "Time", ""</summary>
        public const int Time = 7;

        ///<summary>"Page", "Page", ""</summary>
        public const int Page = 8;

        ///<summary>"Comment", "Comment", ""</summary>
        public const int Comment = 9;

        ///<summary>"Answer", "Answer", ""</summary>
        public const int Answer = 10;

        ///<summary>"Done", "Done", ""</summary>
        public const int Done = 11;

        ///<summary>"RepID", "RepID", ""</summary>
        public const int RepID = 12;

        ///<summary>"DoneDate", "DoneDate", ""</summary>
        public const int DoneDate = 13;

        ///<summary>"DoneTime", "DoneTime", ""</summary>
        public const int DoneTime = 14;

        ///<summary>"DoneComment", "DoneComment", ""</summary>
        public const int DoneComment = 15;

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 16;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 17;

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

        ///<summary>"Subject", "Subject", ""</summary>
        public const int Subject = 23;

        ///<summary>"ProspectMessageStatNo", "ProspectMessageStatNo", ""</summary>
        public const int ProspectMessageStatNo = 24;

        ///<summary>"ProspectMessageSeqNo", "ProspectMessageSeqNo", ""</summary>
        public const int ProspectMessageSeqNo = 25;

        ///<summary>"RepGrpID", "RepGrpID", ""</summary>
        public const int RepGrpID = 26;

        ///<summary>"Rep", "Rep", ""</summary>
        public const int Rep = 27;

        ///<summary>"RepGrp", "RepGrp", ""</summary>
        public const int RepGrp = 28;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
