using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Info1 Area
    /// </summary>
    [FieldIds("X1", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class Info1FieldIds {

        public const int FreeB1 = 54;
        public const int FreeB2 = 55;
        public const int FreeB3 = 56;
        public const int FreeB4 = 57;
        public const int FreeB5 = 58;
        public const int ProjectsStatNo = 61;
        public const int ProjectsSeqNo = 62;
        public const int Project = 63;
    }
}
