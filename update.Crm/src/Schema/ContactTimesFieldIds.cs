namespace update.Crm.Schema
{
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("CT")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class ContactTimesFieldIds
    {
        

        /// <summary>Original Order CoGrp</summary>
        public const int CoGrp = 0;
        /// <summary>Original Order CoNo</summary>
        public const int CoNo = 1;
        /// <summary>Original Order PeGrp</summary>
        public const int PeGrp = 2;
        /// <summary>Original Order PeNo</summary>
        public const int PeNo = 3;
        /// <summary>Original Order StatNo</summary>
        public const int StatNo = 4;
        /// <summary>Original Order SeqNo</summary>
        public const int SeqNo = 5;
        /// <summary>Original Order RepID</summary>
        public const int RepID = 6;
        /// <summary>Original Order RepGrpID</summary>
        public const int RepGrpID = 7;
        /// <summary>Original Order Type</summary>
        public const int Type = 8;
        /// <summary>Original Order Weekday</summary>
        public const int Weekday = 9;
        /// <summary>Original Order MorningFrom</summary>
        public const int MorningFrom = 10;
        /// <summary>Original Order MorningTo</summary>
        public const int MorningTo = 11;
        /// <summary>Original Order AfternoonFrom</summary>
        public const int AfternoonFrom = 12;
        /// <summary>Original Order AfternoonTo</summary>
        public const int AfternoonTo = 13;
        /// <summary>Original Order TimePeriodFrom</summary>
        public const int TimePeriodFrom = 14;
        /// <summary>Original Order TimePeriodTo</summary>
        public const int TimePeriodTo = 15;
        /// <summary>Original Order Comment</summary>
        public const int Comment = 16;
        /// <summary>Original Order TenantNo</summary>
        public const int TenantNo = 4003;
        /// <summary>Original Order Rep</summary>
        public const int Rep = 18;
        /// <summary>Original Order RepGrp</summary>
        public const int RepGrp = 19;
        /// <summary>Original Order Company</summary>
        public const int Company = 20;
        /// <summary>Original Order Person</summary>
        public const int Person = 21;
        public const int New = 4010;
        /// <summary>Original Order Upd</summary>
        public const int Upd = 4011;
        /// <summary>Original Order DelCd</summary>
        public const int DelCd = 4013;
        /// <summary>Original Order Astnr</summary>
        public const int Astnr = 4012;
        /// <summary>Original Order CmCd</summary>
        public const int CmCd = 4014;
        /// <summary>Original Order VacationStart</summary>
        public const int VacationStart = 27;
        /// <summary>Original Order VacationEnd</summary>
        public const int VacationEnd = 28;
        /// <summary>Original Order NewTime</summary>
        public const int NewTime = 4015;
        /// <summary>Original Order UpdTime</summary>
        public const int UpdTime = 4016;
    }
}
