namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the TasksConfirmation table.</content>
    /// <summary>
    /// Provides constants for field ids of the TasksConfirmation table.
    /// </summary>
    [FieldIdsAttribute("A2")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class TasksConfirmationFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field RepID </summary>
        public const int RepID = 2;

        /// <summary> The id of field Status </summary>
        public const int Status = 3;

        /// <summary> The id of field FinishDate </summary>
        public const int FinishDate = 4;

        /// <summary> The id of field FinishTime </summary>
        public const int FinishTime = 5;

        /// <summary> The id of field Text </summary>
        public const int Text = 6;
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
        /// <summary> The id of field RepGrpID </summary>
        public const int RepGrpID = 12;

        /// <summary> The id of field Rep </summary>
        public const int Rep = 13;

        /// <summary> The id of field RepGrp </summary>
        public const int RepGrp = 14;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
