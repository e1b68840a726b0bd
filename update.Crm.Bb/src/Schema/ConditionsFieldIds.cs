using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Conditions Area
    /// </summary>
    [FieldIds("KD", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ConditionsFieldIds {

        public const int ProdGrp = 0;
        public const int Product = 1;
        public static int ItemNo;
        public static int StatNo;
        public const int CondSerNo = 4;
        public const int DiscP = 5;
        public const int MaxDiscntP = 6;
        public static int Fixedprice;
        public const int ValidFrom = 8;
        public const int CheckCorpPrice = 9;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int Currency = 4005;
        public static int FreeK1;
        public static int FreeK2;
        public static int FreeK3;
        public static int FreeC1;
        public static int FreeC2;
        public static int FreeC3;
        public static int FreeN1;
        public static int FreeN2;
        public static int FreeN3;
        public static int FreeD1;
        public static int FreeD2;
        public static int FreeD3;
        public static int FreeL1;
        public static int FreeL2;
        public static int FreeL3;
        public static int FreeDec1;
        public static int FreeDec2;
        public static int FreeDec3;
        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
        public static int ItemName;
        public const int KD2VFixedPrice = 38;
        public const int CoGrp = 39;
        public const int CoNo = 40;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
