namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Variable table.</content>
    /// <summary>
    /// Provides constants for field ids of the Variable table.
    /// </summary>
    [FieldIdsAttribute("Z5")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class VariableFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field VariableStatNo </summary>
        public const int VariableStatNo = 2;

        /// <summary> The id of field VariableSeqNo </summary>
        public const int VariableSeqNo = 3;

        /// <summary> The id of field Name </summary>
        public const int Name = 4;

        /// <summary> The id of field GlobalTextsStatNo </summary>
        public const int GlobalTextsStatNo = 5;

        /// <summary> The id of field GlobalTextsSeqNo </summary>
        public const int GlobalTextsSeqNo = 6;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;

        /// <summary> The id of field TableId </summary>
        public const int TableId = 8;

        /// <summary> The id of field FieldId </summary>
        public const int FieldId = 9;

        /// <summary> The id of field Type </summary>
        public const int Type = 10;

        /// <summary> The id of field Lock </summary>
        public const int Lock = 11;

        /// <summary> The id of field Description </summary>
        public const int Description = 12;

        /// <summary> The id of field TableName </summary>
        public const int TableName = 13;

        /// <summary> The id of field FieldName </summary>
        public const int FieldName = 14;

        /// <summary> The id of field RefVariable </summary>
        public const int RefVariable = 15;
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
