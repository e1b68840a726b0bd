namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("T3")]
	public static class ProcesstrackingFieldIds
	{

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 0;

        ///<summary>"Username", "Username", ""</summary>
        public const int Username = 1;

        ///<summary>"Date", "Date", ""</summary>
        public const int Date = 2;

        ///<summary>"Timemsec", "Timemsec", ""</summary>
        public const int Timemsec = 3;

        ///<summary>"Module", "Module", ""</summary>
        public const int Module = 4;

        ///<summary>"Process", "Process", ""</summary>
        public const int Process = 5;

        ///<summary>"Enddate", "Enddate", ""</summary>
        public const int Enddate = 6;

        ///<summary>"Endtime", "Endtime", ""</summary>
        public const int Endtime = 7;

        ///<summary>"Durationmsec", "Durationmsec", ""</summary>
        public const int Durationmsec = 8;

        ///<summary>"Status", "Status", ""</summary>
        public const int Status = 9;

        ///<summary>"StatusNo", "StatusNo", ""</summary>
        public const int StatusNo = 10;

        ///<summary>"Text", "Text", ""</summary>
        public const int Text = 11;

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

        ///<summary>"Time", "Time", ""</summary>
        public const int Time = 17;

        ///<summary>"Duration", "Duration", ""</summary>
        public const int Duration = 18;

        ///<summary>"WinUserName", "Windowns UserName", ""</summary>
        public const int WinUserName = 19;

        ///<summary>"WinComputerName", "Windowns Computer Name", ""</summary>
        public const int WinComputerName = 20;

        ///<summary>"HasAttachment", "Has Attachment", ""</summary>
        public const int HasAttachment = 21;

        ///<summary>"Active", "If this task is currently active", ""</summary>
        public const int Active = 22;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
