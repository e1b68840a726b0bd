namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Topic table.</content>
    /// <summary>
    /// Provides constants for field ids of the Topic table.
    /// </summary>
    [FieldIdsAttribute("V2")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class TopicFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field Category </summary>
        public const int Category = 2;

        /// <summary> The id of field Title </summary>
        public const int Title = 3;

        /// <summary> The id of field Description </summary>
        public const int Description = 4;

        /// <summary> The id of field Text </summary>
        public const int Text = 5;

        /// <summary> The id of field Presentable </summary>
        public const int Presentable = 6;

        /// <summary> The id of field Unit </summary>
        public const int Unit = 7;

        /// <summary> The id of field Duration </summary>
        public const int Duration = 8;

        /// <summary> The id of field Language </summary>
        public const int Language = 9;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;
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
