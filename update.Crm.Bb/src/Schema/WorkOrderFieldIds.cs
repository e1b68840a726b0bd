namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("AF", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class WorkOrderFieldIds
  {
    public const int ActivType = 0x16;
    public const int FreeB1 = 0x2D;
    public const int FreeB2 = 0x2E;
    public const int FreeB3 = 0x2F;
  }
}
