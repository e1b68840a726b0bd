using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Components Area
    /// </summary>
    [FieldIds("KO", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ComponentsFieldIds {

        public const int InstBaseStatNo = 0;
        public const int InstBaseSeqNo = 1;
        public const int PosNo = 2;
        public const int ItemNo = 3;
        public const int ItemName = 4;
        public const int ProdGrp = 5;
        public const int Product = 6;
        public const int Producer = 7;
        public const int ServContNo = 8;
        public const int ServInterval = 9;
        public const int FlatRate = 10;
        public const int ReactTime = 11;
        public const int Text = 12;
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
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int Supplier = 33;
        public const int Supplier2 = 34;
        public const int Currency = 4005;
        public const int FreeDec1 = 36;
        public const int FreeDec2 = 37;
        public const int FreeDec3 = 38;
        public const int FreeP1 = 39;
        public const int FreeP2 = 40;
        public const int FreeP3 = 41;
        public const int FreeK4 = 42;
        public const int FreeK5 = 43;
        public const int FreeC4 = 44;
        public const int FreeC5 = 45;
        public const int FreeC6 = 46;
        public const int FreeC7 = 47;
        public const int FreeC8 = 48;
        public const int FreeC9 = 49;
        public const int FreeC10 = 50;
        public const int FreeN4 = 51;
        public const int FreeN5 = 52;
        public const int FreeN6 = 53;
        public const int FreeN7 = 54;
        public const int FreeN8 = 55;
        public const int FreeN9 = 56;
        public const int FreeN10 = 57;
        public const int FreeD4 = 58;
        public const int FreeD5 = 59;
        public const int FreeDec4 = 60;
        public const int FreeDec5 = 61;
        public const int FreeDec6 = 62;
        public const int FreeDec7 = 63;
        public const int FreeDec8 = 64;
        public const int FreeP4 = 65;
        public const int FreeP5 = 66;
        public const int FreeP6 = 67;
        public const int FreeP7 = 68;
        public const int FreeP8 = 69;
        public const int FreeCPos1 = 70;
        public const int FreeCPos2 = 71;
        public const int FreeCPos3 = 72;
        public const int KO2VFlatRate = 73;
        public const int CoGrp = 74;
        public const int CoNo = 75;
        public const int HeadExtKey = 76;
        public const int PosExtKey = 77;
        public const int Branch = 78;
        public const int Charge = 79;
        public const int ProductGroup = 80;
        public const int DifferentialQuantity = 81;
        public const int DelivCond1 = 82;
        public const int DelivCond2 = 83;
        public const int SalesRepID = 84;
        public const int Document1 = 85;
        public const int Document2 = 86;
        public const int MatchupStatus = 87;
        public const int MatchupDate = 88;
        public const int MatchupTime = 89;
        public const int MatchupMode = 90;
        public const int SalesRepGrpID = 91;
        public const int SalesRep = 92;
        public const int SalesRepGrp = 93;
        public const int StatNo = 94;
        public const int SeqNo = 95;
        public const int LoopPostCounter1 = 96;
        public const int LoopPostCounter2 = 97;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
