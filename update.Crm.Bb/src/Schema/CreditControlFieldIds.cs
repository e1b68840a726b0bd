using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for CreditControl Area
    /// </summary>
    [FieldIds("KK", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class CreditControlFieldIds {

        public const int CoGrp = 0;
        public const int CoNo = 1;
        public const int PeGrp = 2;
        public const int PeNo = 3;
        public const int CreditContArea = 4;
        public const int StatNo = 5;
        public const int SeqNo = 6;
        public const int Solvency = 7;
        public const int OutstandingAmount = 8;
        public const int SumDeliveryValue = 9;
        public const int SumSpecialOblig = 10;
        public const int CreditLimit = 11;
        public const int LastInfo = 12;
        public const int ExceedLimit = 13;
        public const int LastPayment = 14;
        public const int AmountLastPayment = 15;
        public const int Currency = 4005;
        public const int Rating = 17;
        public const int Document1 = 18;
        public const int Document2 = 19;
        public const int MatchupStatus = 20;
        public const int MatchupDate = 21;
        public const int MatchupTime = 22;
        public const int MatchupMode = 23;
        public const int FreeK1 = 24;
        public const int FreeK2 = 25;
        public const int FreeK3 = 26;
        public const int FreeK4 = 27;
        public const int FreeK5 = 28;
        public const int FreeC1 = 29;
        public const int FreeC2 = 30;
        public const int FreeC3 = 31;
        public const int FreeC4 = 32;
        public const int FreeC5 = 33;
        public const int FreeN1 = 34;
        public const int FreeN2 = 35;
        public const int FreeN3 = 36;
        public const int FreeN4 = 37;
        public const int FreeN5 = 38;
        public const int FreeD1 = 39;
        public const int FreeD2 = 40;
        public const int FreeD3 = 41;
        public const int FreeD4 = 42;
        public const int FreeD5 = 43;
        public const int FreeL1 = 44;
        public const int FreeL2 = 45;
        public const int FreeL3 = 46;
        public const int FreeL4 = 47;
        public const int FreeL5 = 48;
        public const int FreeDec1 = 49;
        public const int FreeDec2 = 50;
        public const int FreeDec3 = 51;
        public const int FreeDec4 = 52;
        public const int FreeDec5 = 53;
        public const int KK2VOutstandingAmount = 54;
        public const int KK2VSumDeliveryValue = 55;
        public const int KK2VSumSpecialOblig = 56;
        public const int KK2VCreditLimit = 57;
        public const int KK2VAmountLastPayment = 58;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
