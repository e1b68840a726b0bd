using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Competit Area
    /// </summary>
    [FieldIds("OM", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class CompetitFieldIds {

        public const int Competit = 0;
        public const int ProdGrp = 1;
        public const int Product = 2;
        public const int Objection = 3;
        public const int UnitPrice = 4;
        public const int Discnt = 5;
        public const int Text = 6;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int Currency = 4005;
        public const int FreeK1 = 13;
        public const int FreeK2 = 14;
        public const int FreeK3 = 15;
        public const int FreeC1 = 16;
        public const int FreeC2 = 17;
        public const int FreeC3 = 18;
        public const int FreeN1 = 19;
        public const int FreeN2 = 20;
        public const int FreeN3 = 21;
        public const int FreeD1 = 22;
        public const int FreeD2 = 23;
        public const int FreeD3 = 24;
        public const int FreeL1 = 25;
        public const int FreeL2 = 26;
        public const int FreeL3 = 27;
        public const int FreeDec1 = 28;
        public const int FreeDec2 = 29;
        public const int FreeDec3 = 30;
        public const int FreeP1 = 31;
        public const int FreeP2 = 32;
        public const int FreeP3 = 33;
        public const int Department = 34;
        public const int ProjStno = 35;
        public const int ProjNo = 36;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
