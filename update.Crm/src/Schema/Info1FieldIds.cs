namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("X1")]
    public static class Info1FieldIds {
        /// <summary>
        ///  X1.CoGrp
        /// </summary>
        public const int CoGrp = 0;
        /// <summary>
        ///  X1.CoNo
        /// </summary>
        public const int CoNo = 1;
        /// <summary>
        ///  X1.PeGrp
        /// </summary>
        public const int PeGrp = 2;
        /// <summary>
        ///  X1.PeNo
        /// </summary>
        public const int PeNo = 3;
        /// <summary>
        ///  X1.StatNo
        /// </summary>
        public const int StatNo = 4;
        /// <summary>
        ///  X1.SeqNo
        /// </summary>
        public const int SeqNo = 5;
        /// <summary>
        ///  X1.RepID
        /// </summary>
        public const int RepID = 6;
        /// <summary>
        ///  X1.RepGrpID
        /// </summary>
        public const int RepGrpID = 7;
        /// <summary>
        ///  X1.ExtSystem
        /// </summary>
        public const int ExtSystem = 8;
        /// <summary>
        ///  X1.ExtKey
        /// </summary>
        public const int ExtKey = 9;
        /// <summary>
        ///  X1.FreeK1
        /// </summary>
        public const int FreeK1 = 10;
        /// <summary>
        ///  X1.FreeK2
        /// </summary>
        public const int FreeK2 = 11;
        /// <summary>
        ///  X1.FreeK3
        /// </summary>
        public const int FreeK3 = 12;
        /// <summary>
        ///  X1.FreeK4
        /// </summary>
        public const int FreeK4 = 13;
        /// <summary>
        ///  X1.FreeK5
        /// </summary>
        public const int FreeK5 = 14;
        /// <summary>
        ///  X1.FreeK6
        /// </summary>
        public const int FreeK6 = 15;
        /// <summary>
        ///  X1.FreeK7
        /// </summary>
        public const int FreeK7 = 16;
        /// <summary>
        ///  X1.FreeK8
        /// </summary>
        public const int FreeK8 = 17;
        /// <summary>
        ///  X1.FreeK9
        /// </summary>
        public const int FreeK9 = 18;
        /// <summary>
        ///  X1.FreeK10
        /// </summary>
        public const int FreeK10 = 19;
        /// <summary>
        ///  X1.FreeK11
        /// </summary>
        public const int FreeK11 = 20;
        /// <summary>
        ///  X1.FreeK12
        /// </summary>
        public const int FreeK12 = 21;
        /// <summary>
        ///  X1.FreeC1
        /// </summary>
        public const int FreeC1 = 22;
        /// <summary>
        ///  X1.FreeC2
        /// </summary>
        public const int FreeC2 = 23;
        /// <summary>
        ///  X1.FreeC3
        /// </summary>
        public const int FreeC3 = 24;
        /// <summary>
        ///  X1.FreeC4
        /// </summary>
        public const int FreeC4 = 25;
        /// <summary>
        ///  X1.FreeC5
        /// </summary>
        public const int FreeC5 = 26;
        /// <summary>
        ///  X1.FreeC6
        /// </summary>
        public const int FreeC6 = 27;
        /// <summary>
        ///  X1.FreeC7
        /// </summary>
        public const int FreeC7 = 28;
        /// <summary>
        ///  X1.FreeC8
        /// </summary>
        public const int FreeC8 = 29;
        /// <summary>
        ///  X1.FreeC9
        /// </summary>
        public const int FreeC9 = 30;
        /// <summary>
        ///  X1.FreeC10
        /// </summary>
        public const int FreeC10 = 31;
        /// <summary>
        ///  X1.FreeC11
        /// </summary>
        public const int FreeC11 = 32;
        /// <summary>
        ///  X1.FreeN1
        /// </summary>
        public const int FreeN1 = 33;
        /// <summary>
        ///  X1.FreeN2
        /// </summary>
        public const int FreeN2 = 34;
        /// <summary>
        ///  X1.FreeN3
        /// </summary>
        public const int FreeN3 = 35;
        /// <summary>
        ///  X1.FreeN4
        /// </summary>
        public const int FreeN4 = 36;
        /// <summary>
        ///  X1.FreeN5
        /// </summary>
        public const int FreeN5 = 37;
        /// <summary>
        ///  X1.FreeDec1
        /// </summary>
        public const int FreeDec1 = 38;
        /// <summary>
        ///  X1.FreeDec2
        /// </summary>
        public const int FreeDec2 = 39;
        /// <summary>
        ///  X1.FreeDec3
        /// </summary>
        public const int FreeDec3 = 40;
        /// <summary>
        ///  X1.FreeDec4
        /// </summary>
        public const int FreeDec4 = 41;
        /// <summary>
        ///  X1.FreeDec5
        /// </summary>
        public const int FreeDec5 = 42;
        /// <summary>
        ///  X1.FreeD1
        /// </summary>
        public const int FreeD1 = 43;
        /// <summary>
        ///  X1.FreeD2
        /// </summary>
        public const int FreeD2 = 44;
        /// <summary>
        ///  X1.FreeD3
        /// </summary>
        public const int FreeD3 = 45;
        /// <summary>
        ///  X1.FreeD4
        /// </summary>
        public const int FreeD4 = 46;
        /// <summary>
        ///  X1.FreeD5
        /// </summary>
        public const int FreeD5 = 47;
        /// <summary>
        ///  X1.FreeP1
        /// </summary>
        public const int FreeP1 = 48;
        /// <summary>
        ///  X1.FreeP2
        /// </summary>
        public const int FreeP2 = 49;
        /// <summary>
        ///  X1.FreeP3
        /// </summary>
        public const int FreeP3 = 50;
        /// <summary>
        ///  X1.FreeL1
        /// </summary>
        public const int FreeL1 = 51;
        /// <summary>
        ///  X1.FreeL2
        /// </summary>
        public const int FreeL2 = 52;
        /// <summary>
        ///  X1.FreeL3
        /// </summary>
        public const int FreeL3 = 53;
        /// <summary>
        ///  X1.Currency
        /// </summary>
        public const int Currency = 4005;
        /// <summary>
        ///  X1.TenantNo
        /// </summary>
        public const int TenantNo = 4003;
        /// <summary>
        ///  X1.Company
        /// </summary>
        public static int Company;
        /// <summary>
        ///  X1.Person
        /// </summary>
        public static int Person;
        /// <summary>
        ///  X1.Rep
        /// </summary>
        public static int Rep;
        /// <summary>
        ///  X1.RepGrp
        /// </summary>
        public static int RepGrp;
        /// <summary>
        ///  X1.X12VFreeB1
        /// </summary>
        public static int X12VFreeB1;
        /// <summary>
        ///  X1.X12VFreeB2
        /// </summary>
        public static int X12VFreeB2;
        /// <summary>
        ///  X1.X12VFreeB3
        /// </summary>
        public static int X12VFreeB3;
        /// <summary>
        ///  X1.X12VFreeB4
        /// </summary>
        public static int X12VFreeB4;
        /// <summary>
        ///  X1.X12VFreeB5
        /// </summary>
        public static int X12VFreeB5;
        /// <summary>
        ///  X1.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  X1.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  X1.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  X1.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  X1.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  X1.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  X1.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
