namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the SystemLock table.</content>
    [FieldIdsAttribute("T4")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class SystemLockFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field LockStatNo </summary>
        public const int LockStatNo = 2;

        /// <summary> The id of field LockDateBegin </summary>
        public const int LockDateBegin = 3;

        /// <summary> The id of field LockTimeBegin </summary>
        public const int LockTimeBegin = 4;

        /// <summary> The id of field LockDateEnd </summary>
        public const int LockDateEnd = 5;

        /// <summary> The id of field LockTimeEnd </summary>
        public const int LockTimeEnd = 6;

        /// <summary> The id of field LockType </summary>
        public const int LockType = 7;

        /// <summary> The id of field Interactive </summary>
        public const int Interactive = 8;

        /// <summary> The id of field Configuration </summary>
        public const int Configuration = 9;

        /// <summary> The id of field Database </summary>
        public const int Database = 10;

        /// <summary> The id of field Rebuild </summary>
        public const int Rebuild = 11;

        /// <summary> The id of field Rights </summary>
        public const int Rights = 12;

        /// <summary> The id of field Service </summary>
        public const int Service = 13;

        /// <summary> The id of field Import </summary>
        public const int Import = 14;

        /// <summary> The id of field Export </summary>
        public const int Export = 15;

        /// <summary> The id of field Print </summary>
        public const int Print = 16;

        /// <summary> The id of field Communication </summary>
        public const int Communication = 17;

        /// <summary> The id of field Analysis </summary>
        public const int Analysis = 18;

        /// <summary> The id of field WEB </summary>
        public const int WEB = 19;

        /// <summary> The id of field XML </summary>
        public const int XML = 20;

        /// <summary> The id of field Groupware </summary>
        public const int Groupware = 21;

        /// <summary> The id of field TemplateManagement </summary>
        public const int TemplateManagement = 22;

        /// <summary> The id of field PDA </summary>
        public const int PDA = 23;

        /// <summary> The id of field Phone </summary>
        public const int Phone = 24;

        /// <summary> The id of field VOICE </summary>
        public const int VOICE = 25;

        /// <summary> The id of field WebServices </summary>
        public const int WebServices = 26;

        /// <summary> The id of field Toolbar </summary>
        public const int Toolbar = 27;

        /// <summary> The id of field Touch </summary>
        public const int Touch = 28;

        /// <summary> The id of field GroupwareConnector </summary>
        public const int GroupwareConnector = 29;

        /// <summary> The id of field Analytics </summary>
        public const int Analytics = 30;

        /// <summary> The id of field Server </summary>
        public const int Server = 31;

        /// <summary> The id of field LockMonday </summary>
        public const int LockMonday = 32;

        /// <summary> The id of field LockTuesday </summary>
        public const int LockTuesday = 33;

        /// <summary> The id of field LockWednesday </summary>
        public const int LockWednesday = 34;

        /// <summary> The id of field LockThursday </summary>
        public const int LockThursday = 35;

        /// <summary> The id of field LockFriday </summary>
        public const int LockFriday = 36;

        /// <summary> The id of field LockSaturday </summary>
        public const int LockSaturday = 37;

        /// <summary> The id of field LockSunday </summary>
        public const int LockSunday = 38;

        /// <summary> The id of field DailyLockBegin </summary>
        public const int DailyLockBegin = 39;

        /// <summary> The id of field DailyLockEnd </summary>
        public const int DailyLockEnd = 40;

        /// <summary> The id of field ParticipantID </summary>
        public const int ParticipantID = 41;

        /// <summary> The id of field Text </summary>
        public const int Text = 42;

        /// <summary> The id of field Inactive </summary>
        public const int Inactive = 43;

        /// <summary> The id of field Archive </summary>
        public const int Archive = 44;

        /// <summary> The id of field UserName </summary>
        public const int UserName = 45;

        /// <summary> The id of field RepID </summary>
        public const int RepID = 46;

        /// <summary> The id of field Module </summary>
        public const int Module = 47;

        /// <summary> The id of field WinUserName </summary>
        public const int WinUserName = 48;

        /// <summary> The id of field ComputerName </summary>
        public const int ComputerName = 49;

        /// <summary> The id of field TimeUntilLock </summary>
        public const int TimeUntilLock = 50;

        /// <summary> The id of field StationName </summary>
        public const int StationName = 51;

        /// <summary> The id of field Participants </summary>
        public const int Participants = 52;

        /// <summary> The id of field Rep </summary>
        public const int Rep = 53;
        /// <summary> The id of field New </summary>
        public const int New = 4010;

        /// <summary> The id of field Upd </summary>
        public const int Upd = 4011;

        /// <summary> The id of field DelCd </summary>
        public const int DelCd = 4013;

        /// <summary> The id of field Astnr </summary>
        public const int Astnr = 4012;

        /// <summary> The id of field CmCd </summary>
        public const int CmCd = 4014;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
