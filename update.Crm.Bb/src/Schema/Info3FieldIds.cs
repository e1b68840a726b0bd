using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Info3 Area
    /// </summary>
    [FieldIds("X3", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class Info3FieldIds {

        public const int FreeB1 = 89;
        public const int FreeB2 = 90;
        public const int FreeB3 = 91;
        public const int FreeB4 = 92;
        public const int FreeB5 = 93;
        public const int ProjectsStatNo = 96;
        public const int ProjectsSeqNo = 97;
        public const int Project = 98;
    }
}
