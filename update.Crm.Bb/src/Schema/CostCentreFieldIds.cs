using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for CostCentre Area
    /// </summary>
    [FieldIds("B3", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class CostCentreFieldIds {

        public const int ContactType = 0;
        public const int RepID = 1;
        public const int Unit = 2;
        public const int CostUnitRate = 3;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int Currency = 4005;
        public static int RepGrpID;
        public static int Rep;
        public static int RepGrp;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
