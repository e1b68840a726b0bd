using System.CodeDom.Compiler;
using update.Lib.Contracts;

namespace update.Crm.Schema
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("B4", Vertical = VerticalType.NetSales)]
    [FieldIds("B4", Vertical = VerticalType.NetBrix)]
    public static class VoucherFieldIds
    {
        public const int ExpensesStatNo = 0;
        public const int ExpensesSeqNo = 1;
        public const int CustVNo = 3;
        public const int VoucherType = 4;
        public const int Amount = 5;
        public const int VAT = 6;
        public const int Text = 7;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int Currency = 4005;
        public static int FreeK1;
        public static int FreeK2;
        public static int FreeK3;
        public static int FreeC1;
        public static int FreeC2;
        public static int FreeC3;
        public static int FreeN1;
        public static int FreeN2;
        public static int FreeN3;
        public static int FreeD1;
        public static int FreeD2;
        public static int FreeD3;
        public static int FreeL1;
        public static int FreeL2;
        public static int FreeL3;
        public static int FreeDec1;
        public static int FreeDec2;
        public static int FreeDec3;
        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
        public static int SeqNo;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
