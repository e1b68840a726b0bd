using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for Forecast Area
    /// </summary>
    [FieldIds("FC", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class ForecastFieldIds {

        public const int Year = 0;
        public const int ProdGrp = 1;
        public const int RepID = 2;
        public const int January = 3;
        public const int February = 4;
        public const int March = 5;
        public const int April = 6;
        public const int May = 7;
        public const int June = 8;
        public const int July = 9;
        public const int August = 10;
        public const int September = 11;
        public const int October = 12;
        public const int November = 13;
        public const int December = 14;
        public const int Quarter1 = 15;
        public const int Quarter2 = 16;
        public const int Quarter3 = 17;
        public const int Quarter4 = 18;
        public const int Total = 19;
        public const int CurrM1 = 20;
        public const int CurrM2 = 21;
        public const int CurrM3 = 22;
        public const int CurrM4 = 23;
        public const int CurrM5 = 24;
        public const int CurrM6 = 25;
        public const int CurrM7 = 26;
        public const int CurrM8 = 27;
        public const int CurrM9 = 28;
        public const int CurrM10 = 29;
        public const int CurrM11 = 30;
        public const int CurrM12 = 31;
        public const int CurrQ1 = 32;
        public const int CurrQ2 = 33;
        public const int CurrQ3 = 34;
        public const int CurrQ4 = 35;
        public const int CurrTotal = 36;
        public const int DevM1 = 37;
        public const int DevM2 = 38;
        public const int DevM3 = 39;
        public const int DevM4 = 40;
        public const int DevM5 = 41;
        public const int DevM6 = 42;
        public const int DevM7 = 43;
        public const int DevM8 = 44;
        public const int DevM82 = 45;
        public const int DevM10 = 46;
        public const int DevM11 = 47;
        public const int DevM12 = 48;
        public const int DevQ1 = 49;
        public const int DevQ2 = 50;
        public const int DevQ3 = 51;
        public const int DevQ4 = 52;
        public const int DevTotal = 53;
        public const int Currency = 4005;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int TenantNo = 4003;
        public const int RepGrpID = 61;
        public const int Rep = 62;
        public const int RepGrp = 63;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
