using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Competitor Area
    /// </summary>
    [FieldIds("Y3", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class CompetitorFieldIds {

        public const int ProdGrp = 38;
        public const int Product = 39;
    }
}
