using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Consolidation Area
    /// </summary>
    [FieldIds("KS", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ConsolidationFieldIds {

        public const int Year = 0;
        public const int Currency = 4005;
        public const int ProdGrp = 2;
        public const int Product = 3;
        public const int Date = 4;
        public const int Revenue = 5;
        public const int DiscP = 6;
        public const int Discnt = 7;
        public const int MarginP = 8;
        public const int Margin = 9;
        public const int PlannedSales = 10;
        public const int ActualPlannedSales = 11;
        public const int ActualPlannedSalesP = 12;
        public const int Text = 13;
        public const int Calculation = 14;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int CoGrp = 20;
        public const int CoNo = 21;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
