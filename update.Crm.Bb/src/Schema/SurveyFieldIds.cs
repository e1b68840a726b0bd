namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("U1", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SurveyFieldIds
  {
    public const int Department = 0x28;
    public static int ProductGroup = 0;
    public static int Rep2ID;
    public static int Rep2GrpID;
    public static int Rep2;
    public static int Rep2Grp;
  }
}
