namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("B4", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class VoucherFieldIds
  {
    public const int ExpensesStatNo = 0x0;
    public const int ExpensesSeqNo = 0x1;
    public const int PosNo = 0x2;
    public const int CustVNo = 0x3;
    public const int VoucherType = 0x4;
    public const int Amount = 0x5;
    public const int VAT = 0x6;
    public const int Text = 0x7;
    public const int New = 0xFAA;
    public const int Upd = 0xFAB;
    public const int DelCd = 0xFAD;
    public const int Astnr = 0xFAC;
    public const int CmCd = 0xFAE;
    public const int Currency = 0xFA5;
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
    public const int StatNo = 0x23;
    public static int SeqNo = 0;
    public const int NewTime = 0xFAF;
    public const int UpdTime = 0xFB0;
  }
}
