using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Human Area
    /// </summary>
    [FieldIds("PE", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class HumanFieldIds {

        public const int EmailPriv = 44;
        public static int Document1;
        public static int Document2;
        public static int Qualificationlong;
        public static int Title;
        public static int Titlelong;
        public static int Interests;
        public static int MatchupStatus;
        public static int MatchupDate;
        public static int MatchupTime;
        public static int MatchupMode;
        public static int Lock;
        public const int Salutation = 57;
        public const int State = 58;
        public const int HomeZip = 59;
        public const int HomeCity = 60;
        public const int HomeStreet = 61;
        public const int HomeState = 62;
        public const int HomeEmail = 63;
    }
}
