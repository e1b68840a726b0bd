using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for ExtProjectKey Area
    /// </summary>
    [FieldIds("XO", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ExtProjectKeyFieldIds {

        public const int ProjectStatNo = 0;
        public const int ProjectSeqNo = 1;
        public const int ExtSystem = 2;
        public const int ExtKey = 3;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
