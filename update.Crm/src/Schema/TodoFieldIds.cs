namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Todo table.</content>
    /// <summary>
    /// Provides constants for field ids of the Todo table.
    /// </summary>
    [FieldIdsAttribute("TD")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class TodoFieldIds
    {
        /// <summary> The id of field RepGrpID </summary>
        public const int RepGrpID = 0;

        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 1;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 2;

        /// <summary> The id of field Escalate </summary>
        public const int Escalate = 3;

        /// <summary> The id of field TodoType </summary>
        public const int TodoType = 4;

        /// <summary> The id of field OfRepID </summary>
        public const int OfRepID = 5;

        /// <summary> The id of field OfRepGrpID </summary>
        public const int OfRepGrpID = 6;

        /// <summary> The id of field DueDate </summary>
        public const int DueDate = 7;

        /// <summary> The id of field DueTime </summary>
        public const int DueTime = 8;

        /// <summary> The id of field StartDate </summary>
        public const int StartDate = 9;

        /// <summary> The id of field StartTime </summary>
        public const int StartTime = 10;

        /// <summary> The id of field EndDate </summary>
        public const int EndDate = 11;

        /// <summary> The id of field EndTime </summary>
        public const int EndTime = 12;

        /// <summary> The id of field Duration </summary>
        public const int Duration = 13;

        /// <summary> The id of field Unit </summary>
        public const int Unit = 14;

        /// <summary> The id of field Priority </summary>
        public const int Priority = 15;

        /// <summary> The id of field PartType </summary>
        public const int PartType = 16;

        /// <summary> The id of field PartStatus </summary>
        public const int PartStatus = 17;

        /// <summary> The id of field TodoStatus </summary>
        public const int TodoStatus = 18;

        /// <summary> The id of field Calendar </summary>
        public const int Calendar = 19;

        /// <summary> The id of field ExecutionType </summary>
        public const int ExecutionType = 20;

        /// <summary> The id of field ExecutionFormat </summary>
        public const int ExecutionFormat = 21;

        /// <summary> The id of field ExecutionDue </summary>
        public const int ExecutionDue = 22;

        /// <summary> The id of field ExecutionDone </summary>
        public const int ExecutionDone = 23;

        /// <summary> The id of field ReportFunction </summary>
        public const int ReportFunction = 24;

        /// <summary> The id of field Archive </summary>
        public const int Archive = 25;
        /// <summary> The id of field LinkType </summary>
        public const int LinkType = 4006;

        /// <summary> The id of field LinkStatNo </summary>
        public const int LinkStatNo = 4007;

        /// <summary> The id of field LinkSeqNo </summary>
        public const int LinkSeqNo = 4008;

        /// <summary> The id of field LinkPosNo </summary>
        public const int LinkPosNo = 29;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;

        /// <summary> The id of field EscaltoSuperior </summary>
        public const int EscaltoSuperior = 31;

        /// <summary> The id of field EscaltoID </summary>
        public const int EscaltoID = 32;

        /// <summary> The id of field EscaltoGrpID </summary>
        public const int EscaltoGrpID = 33;

        /// <summary> The id of field Text </summary>
        public const int Text = 34;

        /// <summary> The id of field RepGrp </summary>
        public const int RepGrp = 35;

        /// <summary> The id of field OfRep </summary>
        public const int OfRep = 36;

        /// <summary> The id of field OfRepGrp </summary>
        public const int OfRepGrp = 37;

        /// <summary> The id of field Link </summary>
        public const int Link = 38;

        /// <summary> The id of field Subject </summary>
        public const int Subject = 39;

        /// <summary> The id of field Escalto </summary>
        public const int Escalto = 40;

        /// <summary> The id of field EscaltoGrp </summary>
        public const int EscaltoGrp = 41;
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

        /// <summary> The id of field TodoStatNo </summary>
        public const int TodoStatNo = 47;

        /// <summary> The id of field TodoSeqNo </summary>
        public const int TodoSeqNo = 48;

        /// <summary> The id of field Todo </summary>
        public const int Todo = 49;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
