namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the SupportInfo table.</content>
    /// <summary>
    /// Provides constants for field ids of the SupportInfo table.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("B1",Vertical=update.Lib.Contracts.VerticalType.CRM)]
    [FieldIdsAttribute("B1",Vertical=update.Lib.Contracts.VerticalType.SCM)]
    public static class SupportInfoFieldIds
    {

        public const int Year = 0;

        public const int VisitCurrent = 1;

        public const int VisitTarget = 2;

        public const int VisitDev = 3;

        public const int VisitDevPY = 4;

        public const int TelCurrent = 5;

        public const int TelTarget = 6;

        public const int DevTel = 7;

        public const int DevTelPY = 8;

        public const int ContactCosts = 9;

        public const int MailingCurr = 11;

        public const int MailingTarg = 12;

        public const int MailingCosts = 15;

        public const int DevMailingCosts = 16;

        public const int TotalCosts = 17;

        public const int RevenueCurr = 18;

        public const int DevRevenueCurr = 19;

        public const int RevenuePlan = 20;

        public const int OfferQty = 22;

        public const int AvgOffCosts = 23;

        public const int OfferCostsYear = 24;

        public const int OrderQty = 25;

        public const int OrderCostsYear = 27;

        public const int Person = 28;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int Currency = 4005;

        public const int CoGrp = 35;

        public const int CoNo = 36;

        public const int PeGrp = 37;

        public const int PeNo = 38;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
