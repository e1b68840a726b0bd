using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Contact Area
    /// </summary>
    [FieldIds("MA", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ContactFieldIds {

        public const int ProdGrp = 13;
        public const int ActivType = 17;
        public static int Document2;
        public const int SalesStage = 28;
        public static int SalesNo;
        public static int ActContact;
        public const int ProjectsStatNo = 33;
        public const int ProjectsSeqNo = 34;
        public const int ProjectStatNo = 37;
        public const int ProjectSeqNo = 38;
        public static int InstBaseStatNo;
        public static int InstBaseSeqNo;
        public const int SatisfLevel = 43;
        public const int AccSwitch = 52;
        public const int Project = 68;
        public const int ProjZip = 69;
        public const int ProjCity = 70;
        public const int ConstrProject = 79;
        public const int AddrProvNo = 80;
        public const int Department = 81;
        public const int BusinessArea2 = 82;
        public const int BusinessArea3 = 83;
        public const int ProdGr2 = 84;
        public const int ProdGr3 = 85;
        public const int CustOfferNo = 86;
        public const int CustOrderNo = 87;
        public static int FreeDec1;
        public static int FreeDec2;
        public static int FreeDec3;
        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
        public const int Movable = 95;
        public const int Evaluation = 98;
        public const int ProblemGroup = 104;
        public const int Problem = 105;
        public static int RepetitionNo;
        public static int FreeC4;
        public static int FreeC5;
        public static int FreeC6;
        public static int FreeD4;
        public static int FreeD5;
        public const int Freetime1 = 141;
        public const int Freetime2 = 142;
        public static int Order;
        public static int InstBase;
    }
}
