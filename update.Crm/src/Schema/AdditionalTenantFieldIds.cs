namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("M2")]
    public static class AdditionalTenantFieldIds
    {
        public const Int32 TenantNo               = 0;
        public const Int32 AddTenantNo            = 1;
        public const Int32 TenantName             = 2;
        public const Int32 AddTenantName          = 3;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
    }
}
