namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("X3")]
    public static class Info3FieldIds {
        /// <summary>
        ///  X3.CoGrp
        /// </summary>
        public const int CoGrp = 0;
        /// <summary>
        ///  X3.CoNo
        /// </summary>
        public const int CoNo = 1;
        /// <summary>
        ///  X3.PeGrp
        /// </summary>
        public const int PeGrp = 2;
        /// <summary>
        ///  X3.PeNo
        /// </summary>
        public const int PeNo = 3;
        /// <summary>
        ///  X3.StatNo
        /// </summary>
        public const int StatNo = 4;
        /// <summary>
        ///  X3.SeqNo
        /// </summary>
        public const int SeqNo = 5;
        /// <summary>
        ///  X3.RepID
        /// </summary>
        public const int RepID = 6;
        /// <summary>
        ///  X3.Rep2ID
        /// </summary>
        public const int Rep2ID = 7;
        /// <summary>
        ///  X3.Rep3ID
        /// </summary>
        public const int Rep3ID = 8;
        /// <summary>
        ///  X3.Rep4ID
        /// </summary>
        public const int Rep4ID = 9;
        /// <summary>
        ///  X3.Rep5ID
        /// </summary>
        public const int Rep5ID = 10;
        /// <summary>
        ///  X3.RepGrpID
        /// </summary>
        public const int RepGrpID = 11;
        /// <summary>
        ///  X3.Rep2GrpID
        /// </summary>
        public const int Rep2GrpID = 12;
        /// <summary>
        ///  X3.Rep3GrpID
        /// </summary>
        public const int Rep3GrpID = 13;
        /// <summary>
        ///  X3.Rep4GrpID
        /// </summary>
        public const int Rep4GrpID = 14;
        /// <summary>
        ///  X3.Rep5GrpID
        /// </summary>
        public const int Rep5GrpID = 15;
        /// <summary>
        ///  X3.ExtSystem
        /// </summary>
        public const int ExtSystem = 16;
        /// <summary>
        ///  X3.ExtKey
        /// </summary>
        public const int ExtKey = 17;
        /// <summary>
        ///  X3.FreeK1
        /// </summary>
        public const int FreeK1 = 18;
        /// <summary>
        ///  X3.FreeK2
        /// </summary>
        public const int FreeK2 = 19;
        /// <summary>
        ///  X3.FreeK3
        /// </summary>
        public const int FreeK3 = 20;
        /// <summary>
        ///  X3.FreeK4
        /// </summary>
        public const int FreeK4 = 21;
        /// <summary>
        ///  X3.FreeK5
        /// </summary>
        public const int FreeK5 = 22;
        /// <summary>
        ///  X3.FreeK6
        /// </summary>
        public const int FreeK6 = 23;
        /// <summary>
        ///  X3.FreeK7
        /// </summary>
        public const int FreeK7 = 24;
        /// <summary>
        ///  X3.FreeK8
        /// </summary>
        public const int FreeK8 = 25;
        /// <summary>
        ///  X3.FreeK9
        /// </summary>
        public const int FreeK9 = 26;
        /// <summary>
        ///  X3.FreeK10
        /// </summary>
        public const int FreeK10 = 27;
        /// <summary>
        ///  X3.FreeK11
        /// </summary>
        public const int FreeK11 = 28;
        /// <summary>
        ///  X3.FreeK12
        /// </summary>
        public const int FreeK12 = 29;
        /// <summary>
        ///  X3.FreeK13
        /// </summary>
        public const int FreeK13 = 30;
        /// <summary>
        ///  X3.FreeK14
        /// </summary>
        public const int FreeK14 = 31;
        /// <summary>
        ///  X3.FreeK15
        /// </summary>
        public const int FreeK15 = 32;
        /// <summary>
        ///  X3.FreeK16
        /// </summary>
        public const int FreeK16 = 33;
        /// <summary>
        ///  X3.FreeK17
        /// </summary>
        public const int FreeK17 = 34;
        /// <summary>
        ///  X3.FreeK18
        /// </summary>
        public const int FreeK18 = 35;
        /// <summary>
        ///  X3.FreeK19
        /// </summary>
        public const int FreeK19 = 36;
        /// <summary>
        ///  X3.FreeK20
        /// </summary>
        public const int FreeK20 = 37;
        /// <summary>
        ///  X3.FreeC1
        /// </summary>
        public const int FreeC1 = 38;
        /// <summary>
        ///  X3.FreeC2
        /// </summary>
        public const int FreeC2 = 39;
        /// <summary>
        ///  X3.FreeC3
        /// </summary>
        public const int FreeC3 = 40;
        /// <summary>
        ///  X3.FreeC4
        /// </summary>
        public const int FreeC4 = 41;
        /// <summary>
        ///  X3.FreeC5
        /// </summary>
        public const int FreeC5 = 42;
        /// <summary>
        ///  X3.FreeC6
        /// </summary>
        public const int FreeC6 = 43;
        /// <summary>
        ///  X3.FreeC7
        /// </summary>
        public const int FreeC7 = 44;
        /// <summary>
        ///  X3.FreeC8
        /// </summary>
        public const int FreeC8 = 45;
        /// <summary>
        ///  X3.FreeC9
        /// </summary>
        public const int FreeC9 = 46;
        /// <summary>
        ///  X3.FreeN1
        /// </summary>
        public const int FreeN1 = 47;
        /// <summary>
        ///  X3.FreeN2
        /// </summary>
        public const int FreeN2 = 48;
        /// <summary>
        ///  X3.FreeN3
        /// </summary>
        public const int FreeN3 = 49;
        /// <summary>
        ///  X3.FreeN4
        /// </summary>
        public const int FreeN4 = 50;
        /// <summary>
        ///  X3.FreeN5
        /// </summary>
        public const int FreeN5 = 51;
        /// <summary>
        ///  X3.FreeDec1
        /// </summary>
        public const int FreeDec1 = 52;
        /// <summary>
        ///  X3.FreeDec2
        /// </summary>
        public const int FreeDec2 = 53;
        /// <summary>
        ///  X3.FreeDec3
        /// </summary>
        public const int FreeDec3 = 54;
        /// <summary>
        ///  X3.FreeDec4
        /// </summary>
        public const int FreeDec4 = 55;
        /// <summary>
        ///  X3.FreeDec5
        /// </summary>
        public const int FreeDec5 = 56;
        /// <summary>
        ///  X3.FreeDec6
        /// </summary>
        public const int FreeDec6 = 57;
        /// <summary>
        ///  X3.FreeDec7
        /// </summary>
        public const int FreeDec7 = 58;
        /// <summary>
        ///  X3.FreeDec8
        /// </summary>
        public const int FreeDec8 = 59;
        /// <summary>
        ///  X3.FreeDec9
        /// </summary>
        public const int FreeDec9 = 60;
        /// <summary>
        ///  X3.FreeDec10
        /// </summary>
        public const int FreeDec10 = 61;
        /// <summary>
        ///  X3.FreeDec11
        /// </summary>
        public const int FreeDec11 = 62;
        /// <summary>
        ///  X3.FreeDec12
        /// </summary>
        public const int FreeDec12 = 63;
        /// <summary>
        ///  X3.FreeD1
        /// </summary>
        public const int FreeD1 = 64;
        /// <summary>
        ///  X3.FreeD2
        /// </summary>
        public const int FreeD2 = 65;
        /// <summary>
        ///  X3.FreeD3
        /// </summary>
        public const int FreeD3 = 66;
        /// <summary>
        ///  X3.FreeD4
        /// </summary>
        public const int FreeD4 = 67;
        /// <summary>
        ///  X3.FreeD5
        /// </summary>
        public const int FreeD5 = 68;
        /// <summary>
        ///  X3.FreeD6
        /// </summary>
        public const int FreeD6 = 69;
        /// <summary>
        ///  X3.FreeD7
        /// </summary>
        public const int FreeD7 = 70;
        /// <summary>
        ///  X3.FreeD8
        /// </summary>
        public const int FreeD8 = 71;
        /// <summary>
        ///  X3.FreeD9
        /// </summary>
        public const int FreeD9 = 72;
        /// <summary>
        ///  X3.FreeD10
        /// </summary>
        public const int FreeD10 = 73;
        /// <summary>
        ///  X3.FreeP1
        /// </summary>
        public const int FreeP1 = 74;
        /// <summary>
        ///  X3.FreeP2
        /// </summary>
        public const int FreeP2 = 75;
        /// <summary>
        ///  X3.FreeP3
        /// </summary>
        public const int FreeP3 = 76;
        /// <summary>
        ///  X3.FreeL1
        /// </summary>
        public const int FreeL1 = 77;
        /// <summary>
        ///  X3.FreeL2
        /// </summary>
        public const int FreeL2 = 78;
        /// <summary>
        ///  X3.FreeL3
        /// </summary>
        public const int FreeL3 = 79;
        /// <summary>
        ///  X3.FreeL4
        /// </summary>
        public const int FreeL4 = 80;
        /// <summary>
        ///  X3.FreeL5
        /// </summary>
        public const int FreeL5 = 81;
        /// <summary>
        ///  X3.FreeL6
        /// </summary>
        public const int FreeL6 = 82;
        /// <summary>
        ///  X3.FreeL7
        /// </summary>
        public const int FreeL7 = 83;
        /// <summary>
        ///  X3.FreeL8
        /// </summary>
        public const int FreeL8 = 84;
        /// <summary>
        ///  X3.FreeL9
        /// </summary>
        public const int FreeL9 = 85;
        /// <summary>
        ///  X3.FreeL10
        /// </summary>
        public const int FreeL10 = 86;
        /// <summary>
        ///  X3.FreeL11
        /// </summary>
        public const int FreeL11 = 87;
        /// <summary>
        ///  X3.FreeL12
        /// </summary>
        public const int FreeL12 = 88;
        /// <summary>
        ///  X3.Currency
        /// </summary>
        public const int Currency = 4005;
        /// <summary>
        ///  X3.TenantNo
        /// </summary>
        public const int TenantNo = 4003;
        /// <summary>
        ///  X3.Company
        /// </summary>
        public static int Company;
        /// <summary>
        ///  X3.Person
        /// </summary>
        public static int Person;
        /// <summary>
        ///  X3.Rep
        /// </summary>
        public static int Rep;
        /// <summary>
        ///  X3.Rep2
        /// </summary>
        public static int Rep2;
        /// <summary>
        ///  X3.Rep3
        /// </summary>
        public static int Rep3;
        /// <summary>
        ///  X3.Rep4
        /// </summary>
        public static int Rep4;
        /// <summary>
        ///  X3.Rep5
        /// </summary>
        public static int Rep5;
        /// <summary>
        ///  X3.RepGrp
        /// </summary>
        public static int RepGrp;
        /// <summary>
        ///  X3.Rep2Grp
        /// </summary>
        public static int Rep2Grp;
        /// <summary>
        ///  X3.Rep3Grp
        /// </summary>
        public static int Rep3Grp;
        /// <summary>
        ///  X3.Rep4Grp
        /// </summary>
        public static int Rep4Grp;
        /// <summary>
        ///  X3.Rep5Grp
        /// </summary>
        public static int Rep5Grp;
        /// <summary>
        ///  X3.X32VFreeB1
        /// </summary>
        public static int X32VFreeB1;
        /// <summary>
        ///  X3.X32VFreeB2
        /// </summary>
        public static int X32VFreeB2;
        /// <summary>
        ///  X3.X32VFreeB3
        /// </summary>
        public static int X32VFreeB3;
        /// <summary>
        ///  X3.X32VFreeB4
        /// </summary>
        public static int X32VFreeB4;
        /// <summary>
        ///  X3.X32VFreeB5
        /// </summary>
        public static int X32VFreeB5;
        /// <summary>
        ///  X3.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  X3.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  X3.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  X3.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  X3.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  X3.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  X3.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
