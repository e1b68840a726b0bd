using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Expenses Area
    /// </summary>
    [FieldIds("B2", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ExpensesFieldIds {

        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
    }
}
