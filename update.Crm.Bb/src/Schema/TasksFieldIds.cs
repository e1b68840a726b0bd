namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("A1", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class TasksFieldIds
  {
    public const int FreeB1 = 0x68;
    public const int FreeB2 = 0x69;
    public const int FreeB3 = 0x6A;
    public const int FreeB4 = 0x6B;
    public const int FreeB5 = 0x6C;
  }
}
