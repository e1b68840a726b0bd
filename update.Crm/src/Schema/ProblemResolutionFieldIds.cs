namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("KM")]
	public static class ProblemResolutionFieldIds
	{

        ///<summary>"CoGrp", "CoGrp", ""</summary>
        public const int CoGrp = 0;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public const int CoNo = 1;

        ///<summary>"PeGrp", "PeGrp", ""</summary>
        public const int PeGrp = 2;

        ///<summary>"PeNo", "PeNo", ""</summary>
        public const int PeNo = 3;

        ///<summary>"ProblemGroup", "ProblemGroup", ""</summary>
        public const int ProblemGroup = 4;

        ///<summary>"Problem", "Problem", ""</summary>
        public const int Problem = 5;

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 6;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 7;

        ///<summary>"Date", "Date", ""</summary>
        public const int Date = 8;

        ///<summary>"CreatedByID", "CreatedByID", ""</summary>
        public const int CreatedByID = 9;

        ///<summary>"ProcessedByID", "ProcessedByID", ""</summary>
        public const int ProcessedByID = 10;

        ///<summary>"CompletedByID", "CompletedByID", ""</summary>
        public const int CompletedByID = 11;

        ///<summary>"Document1", "", "EINHAND_NUM01"</summary>
        public const int Document1 = 12;

        ///<summary>"Document2", "Document2", ""</summary>
        public const int Document2 = 13;

        ///<summary>"Text", "Text", ""</summary>
        public const int Text = 14;

        ///<summary>"FreeK1", "FreeK1", ""</summary>
        public const int FreeK1 = 15;

        ///<summary>"FreeK2", "FreeK2", ""</summary>
        public const int FreeK2 = 16;

        ///<summary>"FreeK3", "FreeK3", ""</summary>
        public const int FreeK3 = 17;

        ///<summary>"FreeK4", "FreeK4", ""</summary>
        public const int FreeK4 = 18;

        ///<summary>"FreeK5", "FreeK5", ""</summary>
        public const int FreeK5 = 19;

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

        ///<summary>"Status", "Status", ""</summary>
        public const int Status = 25;

        ///<summary>"FreeC1", "FreeC1", ""</summary>
        public const int FreeC1 = 31;

        ///<summary>"FreeC2", "FreeC2", ""</summary>
        public const int FreeC2 = 32;

        ///<summary>"FreeC3", "FreeC3", ""</summary>
        public const int FreeC3 = 33;

        ///<summary>"FreeN1", "FreeN1", ""</summary>
        public const int FreeN1 = 34;

        ///<summary>"FreeN2", "FreeN2", ""</summary>
        public const int FreeN2 = 35;

        ///<summary>"FreeN3", "FreeN3", ""</summary>
        public const int FreeN3 = 36;

        ///<summary>"FreeD1", "FreeD1", ""</summary>
        public const int FreeD1 = 37;

        ///<summary>"FreeD2", "FreeD2", ""</summary>
        public const int FreeD2 = 38;

        ///<summary>"FreeD3", "FreeD3", ""</summary>
        public const int FreeD3 = 39;

        ///<summary>"FreeL1", "FreeL1", ""</summary>
        public const int FreeL1 = 40;

        ///<summary>"FreeL2", "FreeL2", ""</summary>
        public const int FreeL2 = 41;

        ///<summary>"FreeL3", "FreeL3", ""</summary>
        public const int FreeL3 = 42;

        ///<summary>"FreeDec1", "FreeDec1", ""</summary>
        public const int FreeDec1 = 43;

        ///<summary>"FreeDec2", "FreeDec2", ""</summary>
        public const int FreeDec2 = 44;

        ///<summary>"FreeDec3", "FreeDec3", ""</summary>
        public const int FreeDec3 = 45;

        ///<summary>"CreatedByGrpID", "CreatedByGrpID", ""</summary>
        public const int CreatedByGrpID = 46;

        ///<summary>"ProcessedByGrpID", "ProcessedByGrpID", ""</summary>
        public const int ProcessedByGrpID = 47;

        ///<summary>"CompletedByGrpID", "CompletedByGrpID", ""</summary>
        public const int CompletedByGrpID = 48;

        ///<summary>"CreatedBy", "CreatedBy", ""</summary>
        public const int CreatedBy = 49;

        ///<summary>"ProcessedBy", "ProcessedBy", ""</summary>
        public const int ProcessedBy = 50;

        ///<summary>"CompletedBy", "CompletedBy", ""</summary>
        public const int CompletedBy = 51;

        ///<summary>"CreatedByGrp", "CreatedByGrp", ""</summary>
        public const int CreatedByGrp = 52;

        ///<summary>"ProcessedByGrp", "ProcessedByGrp", ""</summary>
        public const int ProcessedByGrp = 53;

        ///<summary>"CompletedByGrp", "CompletedByGrp", ""</summary>
        public const int CompletedByGrp = 54;

        ///<summary>"CreationDate", "CreationDate", ""</summary>
        public const int CreationDate = 55;

        ///<summary>"CreationTime", "CreationTime", ""</summary>
        public const int CreationTime = 56;

        ///<summary>"DueDate", "DueDate", ""</summary>
        public const int DueDate = 57;

        ///<summary>"DueTime", "DueTime", ""</summary>
        public const int DueTime = 58;

        ///<summary>"CompletionDate", "CompletionDate", ""</summary>
        public const int CompletionDate = 59;

        ///<summary>"CompletionTime", "CompletionTime", ""</summary>
        public const int CompletionTime = 60;

        ///<summary>"Priority", "Priority", ""</summary>
        public const int Priority = 61;

        ///<summary>"ProblemDescription", "ProblemDescription", ""</summary>
        public const int ProblemDescription = 62;

        ///<summary>"Reason", "Reason", ""</summary>
        public const int Reason = 63;

        ///<summary>"Resolution", "Resolution", ""</summary>
        public const int Resolution = 64;

        ///<summary>"ServiceLevel", "ServiceLevel", ""</summary>
        public const int ServiceLevel = 65;

        ///<summary>"TicketType", "TicketType", ""</summary>
        public const int TicketType = 66;

        ///<summary>"LinkType", "LinkType", ""</summary>
        public const int LinkType = 4006;

        ///<summary>"LinkStatNo", "LinkStatNo", ""</summary>
        public const int LinkStatNo = 4007;

        ///<summary>"LinkSeqNo", "LinkSeqNo", ""</summary>
        public const int LinkSeqNo = 4008;

        ///<summary>"Link", "Link", ""</summary>
        public const int Link = 70;

        ///<summary>"ProblemResolutionStatNo", "ProblemResolutionStatNo", ""</summary>
        public const int ProblemResolutionStatNo = 71;

        ///<summary>"ProblemResolutionSeqNo", "ProblemResolutionSeqNo", ""</summary>
        public const int ProblemResolutionSeqNo = 72;

        ///<summary>"ProblemResolution", "ProblemResolution", ""</summary>
        public const int ProblemResolution = 73;

        ///<summary>"RepID", "RepID", ""</summary>
        public const int RepID = 74;

        ///<summary>"RepGrpID", "RepGrpID", ""</summary>
        public const int RepGrpID = 75;

        ///<summary>"Rep", "Rep", ""</summary>
        public const int Rep = 76;

        ///<summary>"RepGrp", "RepGrp", ""</summary>
        public const int RepGrp = 77;

        ///<summary>"ToDoEscal", "ToDoEscal", ""</summary>
        public const int ToDoEscal = 78;

        ///<summary>"ToDoUntilDate", "ToDoUntilDate", ""</summary>
        public const int ToDoUntilDate = 79;

        ///<summary>"ToDoUntilTime", "ToDoUntilTime", ""</summary>
        public const int ToDoUntilTime = 80;

        ///<summary>"CoGrp2", "CoGrp2", ""</summary>
        public const int CoGrp2 = 81;

        ///<summary>"CoNo2", "CoNo2", ""</summary>
        public const int CoNo2 = 82;

        ///<summary>"PeGrp2", "PeGrp2", ""</summary>
        public const int PeGrp2 = 83;

        ///<summary>"PeNo2", "PeNo2", ""</summary>
        public const int PeNo2 = 84;

        ///<summary>"Company2", "Company2", ""</summary>
        public const int Company2 = 85;

        ///<summary>"Person2", "Person2", ""</summary>
        public const int Person2 = 86;

        ///<summary>"TenantNo", "4003", ""</summary>
        public const int TenantNo = 4003;

        ///<summary>"No", "No", ""</summary>
        public const int No = 88;

        ///<summary>"Title", "Title", ""</summary>
        public const int Title = 90;

        ///<summary>"Company", "Company", ""</summary>
        public const int Company = 91;

        ///<summary>"Person", "Person", ""</summary>
        public const int Person = 92;

        ///<summary>"CoGrp3", "CoGrp3", ""</summary>
        public const int CoGrp3 = 93;

        ///<summary>"CoNo3", "CoNo3", ""</summary>
        public const int CoNo3 = 94;

        ///<summary>"PeGrp3", "PeGrp3", ""</summary>
        public const int PeGrp3 = 95;

        ///<summary>"PeNo3", "PeNo3", ""</summary>
        public const int PeNo3 = 96;

        ///<summary>"Company3", "Company3", ""</summary>
        public const int Company3 = 97;

        ///<summary>"Person3", "Person3", ""</summary>
        public const int Person3 = 98;

        ///<summary>"CoGrp4", "CoGrp4", ""</summary>
        public const int CoGrp4 = 100;

        ///<summary>"CoNo4", "CoNo4", ""</summary>
        public const int CoNo4 = 101;

        ///<summary>"PeGrp4", "PeGrp4", ""</summary>
        public const int PeGrp4 = 102;

        ///<summary>"PeNo4", "PeNo4", ""</summary>
        public const int PeNo4 = 103;

        ///<summary>"Company4", "Company4", ""</summary>
        public const int Company4 = 104;

        ///<summary>"Person4", "Person4", ""</summary>
        public const int Person4 = 105;

        ///<summary>"ErrorCode", "ErrorCode", ""</summary>
        public const int ErrorCode = 106;

        ///<summary>"ContractBeginDate", "ContractBeginDate", ""</summary>
        public const int ContractBeginDate = 107;

        ///<summary>"ContractEndDate", "ContractEndDate", ""</summary>
        public const int ContractEndDate = 108;

        ///<summary>"ResponseTimeSLA", "ResponseTimeSLA", ""</summary>
        public const int ResponseTimeSLA = 109;

        ///<summary>"ResponseTimeUnitSLA", "ResponseTimeUnitSLA", ""</summary>
        public const int ResponseTimeUnitSLA = 110;

        ///<summary>"ServiceContract", "ServiceContract", ""</summary>
        public const int ServiceContract = 111;

        ///<summary>"AccountManagerID", "AccountManagerID", ""</summary>
        public const int AccountManagerID = 112;

        ///<summary>"AccountManagerGrpID", "AccountManagerGrpID", ""</summary>
        public const int AccountManagerGrpID = 113;

        ///<summary>"AccountManager", "AccountManager", ""</summary>
        public const int AccountManager = 114;

        ///<summary>"AccountManagerGrp", "AccountManagerGrp", ""</summary>
        public const int AccountManagerGrp = 115;

        ///<summary>"EscalateTasks", "KM_ESCAL_TASKS", ""</summary>
        public const int EscalateTasks = 116;

        ///<summary>"ServiceDuration", "Duration", ""</summary>
        public const int ServiceDuration = 117;

        ///<summary>"ServiceDurationUnit", "Unit of Duration (years/months/weeks/days/hours etc.)", ""</summary>
        public const int ServiceDurationUnit = 118;

        ///<summary>"SocCommLayer", "SocCommLayer", ""</summary>
        public const int SocCommLayer = 119;

        ///<summary>"GuidTwist", "GuidTwist", ""</summary>
        public const int GuidTwist = 120;

        ///<summary>"CreatedFromTwist", "CreatedFromTwist", ""</summary>
        public const int CreatedFromTwist = 121;

        ///<summary>"CommunityStage", "CommunityStage", ""</summary>
        public const int CommunityStage = 122;

        ///<summary>"ProblemResolution2StatNo", "ProblemResolution2StatNo", ""</summary>
        public const int ProblemResolution2StatNo = 123;

        ///<summary>"ProblemResolution2SeqNo", "ProblemResolution2SeqNo", ""</summary>
        public const int ProblemResolution2SeqNo = 124;

        ///<summary>"ProblemResolution2", "ProblemResolution2", ""</summary>
        public const int ProblemResolution2 = 125;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
