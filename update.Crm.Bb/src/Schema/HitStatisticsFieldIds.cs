using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for HitStatistics Area
    /// </summary>
    [FieldIds("I8", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class HitStatisticsFieldIds {

        public const int MainInterests = 8;
        public const int Interests = 9;
    }
}
