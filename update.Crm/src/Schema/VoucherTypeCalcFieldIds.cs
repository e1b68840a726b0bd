using System.CodeDom.Compiler;
using update.Lib.Contracts;

namespace update.Crm.Schema
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("BA", Vertical = VerticalType.NetSales)]
    [FieldIds("BL", Vertical = VerticalType.NetSearch)]
    [FieldIds("BA", Vertical = VerticalType.NetBrix)]
    public static class VoucherTypeCalcFieldIds
    {
        public const int VoucherType = 0;
        public const int QtyFactor = 1;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int TenantNo = 4003;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
