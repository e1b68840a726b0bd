namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the TelEmail table.</content>
    /// <summary>
    /// Provides constants for field ids of the TelEmail table.
    /// </summary>
    [FieldIdsAttribute("TN")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class TelEmailFieldIds
    {
        /// <summary> The id of field CoGrp </summary>
        public const int CoGrp = 0;

        /// <summary> The id of field CoNo </summary>
        public const int CoNo = 1;

        /// <summary> The id of field PeGrp </summary>
        public const int PeGrp = 2;

        /// <summary> The id of field PeNo </summary>
        public const int PeNo = 3;
        /// <summary> The id of field LinkType </summary>
        public const int LinkType = 4006;

        /// <summary> The id of field Field </summary>
        public const int Field = 5;

        /// <summary> The id of field CountryCode </summary>
        public const int CountryCode = 6;

        /// <summary> The id of field AreaCode </summary>
        public const int AreaCode = 7;

        /// <summary> The id of field Tel </summary>
        public const int Tel = 8;

        /// <summary> The id of field TelEmail </summary>
        public const int TelEmail = 9;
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
        /// <summary> The id of field LinkStatNo </summary>
        public const int LinkStatNo = 4007;

        /// <summary> The id of field LinkSeqNo </summary>
        public const int LinkSeqNo = 4008;

        /// <summary> The id of field TableName </summary>
        public const int TableName = 17;

        /// <summary> The id of field FieldName </summary>
        public const int FieldName = 18;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
