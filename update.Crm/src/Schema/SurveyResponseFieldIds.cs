namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the SurveyResponse table.</content>
    /// <summary>
    /// Provides constants for field ids of the SurveyResponse table.
    /// </summary>
    [FieldIdsAttribute("U2")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class SurveyResponseFieldIds
    {
        /// <summary> The id of field Questionnaire </summary>
        public const int Questionnaire = 0;

        /// <summary> The id of field PortfolioAxis </summary>
        public const int PortfolioAxis = 1;

        /// <summary> The id of field QuestNo </summary>
        public const int QuestNo = 2;

        /// <summary> The id of field Question </summary>
        public const int Question = 3;

        /// <summary> The id of field AnswNo </summary>
        public const int AnswNo = 4;

        /// <summary> The id of field Answer </summary>
        public const int Answer = 5;

        /// <summary> The id of field Text </summary>
        public const int Text = 6;

        /// <summary> The id of field Weighting </summary>
        public const int Weighting = 7;

        /// <summary> The id of field Points </summary>
        public const int Points = 8;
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
        /// <summary> The id of field CoGrp </summary>
        public const int CoGrp = 14;

        /// <summary> The id of field CoNo </summary>
        public const int CoNo = 15;

        /// <summary> The id of field PeGrp </summary>
        public const int PeGrp = 16;

        /// <summary> The id of field PeNo </summary>
        public const int PeNo = 17;

        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 18;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 19;

        /// <summary> The id of field SurveyStatNo </summary>
        public const int SurveyStatNo = 20;

        /// <summary> The id of field SurveySeqNo </summary>
        public const int SurveySeqNo = 21;

        /// <summary> The id of field QuestionnaireStatNo </summary>
        public const int QuestionnaireStatNo = 22;

        /// <summary> The id of field QuestionnaireSeqNo </summary>
        public const int QuestionnaireSeqNo = 23;

        /// <summary> The id of field QuestionsStatNo </summary>
        public const int QuestionsStatNo = 24;

        /// <summary> The id of field QuestionsSeqNo </summary>
        public const int QuestionsSeqNo = 25;

        /// <summary> The id of field AnswerStatNo </summary>
        public const int AnswerStatNo = 26;

        /// <summary> The id of field AnswerSeqNo </summary>
        public const int AnswerSeqNo = 27;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
