namespace update.Crm.Bb.Schema
{

  using update.Crm.Schema;
  using update.Lib.Contracts;
  using System.CodeDom.Compiler;

  [FieldIdsAttribute("B1", Vertical = VerticalType.Crm)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SupportInfoFieldIds
  {
    public const int Year = 0x0;
    public const int VisitCurrent = 0x1;
    public const int VisitTarget = 0x2;
    public const int VisitDev = 0x3;
    public const int VisitDevPY = 0x4;
    public const int TelCurrent = 0x5;
    public const int TelTarget = 0x6;
    public const int DevTel = 0x7;
    public const int DevTelPY = 0x8;
    public const int ContactCosts = 0x9;
    public const int DevContactCosts = 0xA;
    public const int MailingCurr = 0xB;
    public const int MailingTarg = 0xC;
    public const int DiffMail = 0xD;
    public const int DiffMailPY = 0xE;
    public const int MailingCosts = 0xF;
    public const int DevMailingCosts = 0x10;
    public const int TotalCosts = 0x11;
    public const int RevenueCurr = 0x12;
    public const int DevRevenueCurr = 0x13;
    public const int RevenuePlan = 0x14;
    public const int CoststoRevratio = 0x15;
    public const int OfferQty = 0x16;
    public const int AvgOffCosts = 0x17;
    public const int OfferCostsYear = 0x18;
    public const int OrderQty = 0x19;
    public const int AvgOrdCosts = 0x1A;
    public const int OrderCostsYear = 0x1B;
    public const int Person = 0x1C;
    public const int New = 0xFAA;
    public const int Upd = 0xFAB;
    public const int DelCd = 0xFAD;
    public const int Astnr = 0xFAC;
    public const int CmCd = 0xFAE;
    public const int Currency = 0xFA5;
    public const int CoGrp = 0x23;
    public const int CoNo = 0x24;
    public const int PeGrp = 0x25;
    public const int PeNo = 0x26;
    public const int NewTime = 0xFAF;
    public const int UpdTime = 0xFB0;
  }
}
