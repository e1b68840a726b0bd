namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("TP", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class TelemarketingPrepFieldIds
  {
    public const int Activity = 0x0;
    public const int Level = 0x1;
    public const int ActivType = 0x2;
    public const int AverageDur = 0x3;
    public const int SurvQuest = 0x4;
    public const int SurvDate = 0x5;
    public const int ActBegin = 0x6;
    public const int ActEnd = 0x7;
    public const int SalesGroupRep = 0x8;
    public const int Saturday = 0x9;
    public const int Sunday = 0xA;
    public const int Holiday = 0xB;
    public const int Selection = 0xC;
    public const int ActivityStatNo = 0xD;
    public const int ActivitySeqNo = 0xE;
  }
}
