namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("Z1", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class WorkflowDesignerFieldIds
  {
    public const int StatNo = 0x0;
    public const int SeqNo = 0x1;
    public const int OPType = 0x2;
    public const int Validfrom = 0x3;
    public const int Lines = 0x4;
    public const int Length = 0x5;
    public const int New = 0xFAA;
    public const int Upd = 0xFAB;
    public const int DelCd = 0xFAD;
    public const int Astnr = 0xFAC;
    public const int CmCd = 0xFAE;
    public const int NewTime = 0xFAF;
    public const int UpdTime = 0xFB0;
  }
}
