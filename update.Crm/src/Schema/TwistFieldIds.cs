namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Twist table.</content>
    /// <summary>
    /// Provides constants for field ids of the Twist table.
    /// </summary>
    [FieldIdsAttribute("TW")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class TwistFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field IdeaStatNo </summary>
        public const int IdeaStatNo = 2;

        /// <summary> The id of field IdeaSeqNo </summary>
        public const int IdeaSeqNo = 3;

        /// <summary> The id of field ProblemResolutionStatNo </summary>
        public const int ProblemResolutionStatNo = 4;

        /// <summary> The id of field ProblemResolutionSeqNo </summary>
        public const int ProblemResolutionSeqNo = 5;

        /// <summary> The id of field Guid </summary>
        public const int Guid = 6;

        /// <summary> The id of field Stage </summary>
        public const int Stage = 7;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;

        /// <summary> The id of field Idea </summary>
        public const int Idea = 9;

        /// <summary> The id of field ProblemResolution </summary>
        public const int ProblemResolution = 10;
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

        /// <summary> The id of field Feedback </summary>
        public const int Feedback = 16;

        /// <summary> The id of field RepID </summary>
        public const int RepID = 17;

        /// <summary> The id of field RepGrpID </summary>
        public const int RepGrpID = 18;

        /// <summary> The id of field Rep </summary>
        public const int Rep = 19;

        /// <summary> The id of field RepGrp </summary>
        public const int RepGrp = 20;

        /// <summary> The id of field FeedbackCreatedOn </summary>
        public const int FeedbackCreatedOn = 21;

        /// <summary> The id of field FeedbackCreatedAt </summary>
        public const int FeedbackCreatedAt = 22;

        /// <summary> The id of field ContentType </summary>
        public const int ContentType = 23;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
