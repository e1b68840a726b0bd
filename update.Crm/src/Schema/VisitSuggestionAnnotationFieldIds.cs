namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the VisitSuggestionAnnotation table.</content>
    /// <summary>
    /// Provides constants for field ids of the VisitSuggestionAnnotation table.
    /// </summary>
    [FieldIdsAttribute("SX")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class VisitSuggestionAnnotationFieldIds
    {
        /// <summary> The id of field VisitSuggestionStatNo </summary>
        public const int VisitSuggestionStatNo = 0;

        /// <summary> The id of field VisitSuggestionSeqNo </summary>
        public const int VisitSuggestionSeqNo = 1;

        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 2;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 3;

        /// <summary> The id of field Type </summary>
        public const int Type = 4;

        /// <summary> The id of field Quality </summary>
        public const int Quality = 5;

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
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
