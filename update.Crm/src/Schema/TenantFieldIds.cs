namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Tenant table.</content>
    /// <summary>
    /// Provides constants for field ids of the Tenant table.
    /// </summary>
    [FieldIdsAttribute("M1")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class TenantFieldIds
    {
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 0;

        /// <summary> The id of field TenantName </summary>
        public const int TenantName = 1;

        /// <summary> The id of field TenantRight </summary>
        public const int TenantRight = 2;

        /// <summary> The id of field Text </summary>
        public const int Text = 3;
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
