namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("BA", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class VoucherTypeCalcFieldIds
  {
    public const int F2_UNUSED = 0x2;
    public const int StatNo = 9;
    public const int SeqNo = 0xA;
  }
}
