using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for ContactPerson Area
    /// </summary>
    [FieldIds("CP", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ContactPersonFieldIds {

        public const int Function = 56;
        public const int TelExt = 57;
        public const int FaxExtension = 58;
        public static int FreeL4;
        public static int FreeL5;
        public const int FreeL6 = 79;
        public const int FreeL7 = 80;
        public const int FreeL8 = 81;
        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
    }
}
