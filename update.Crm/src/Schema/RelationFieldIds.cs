namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the Relation dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("PB")]
    public static class RelationFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int CoGrp = 0;
        
        /// <summary>library.fieldname</summary>
        public const int CoNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int PeGrp = 2;
        
        /// <summary>library.fieldname</summary>
        public const int PeNo = 3;
        
        /// <summary>library.fieldname</summary>
        public const int RelationType = 4;
        
        /// <summary>library.fieldname</summary>
        public const int Relation = 5;
        
        /// <summary>library.fieldname</summary>
        public const int Department = 6;
        
        /// <summary>library.fieldname</summary>
        public const int RelCoGrp = 7;
        
        /// <summary>library.fieldname</summary>
        public const int RelCoNo = 8;
        
        /// <summary>library.fieldname</summary>
        public const int RelPeGrp = 9;
        
        /// <summary>library.fieldname</summary>
        public const int RelPeNo = 10;
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 11;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 12;
        
        /// <summary>library.fieldname</summary>
        public const int RevenueConsolidation = 13;
        
        /// <summary>library.fieldname</summary>
        public const int PersonIdentical = 14;
        
        /// <summary>library.fieldname</summary>
        public const int Text = 15;
        
        /// <summary>library.fieldname</summary>
        public const int CompExtSystem = 16;
        
        /// <summary>library.fieldname</summary>
        public const int CompExtKey = 17;
        
        /// <summary>library.fieldname</summary>
        public const int PersExtSystem = 18;
        
        /// <summary>library.fieldname</summary>
        public const int PersExtKey = 19;
        
        /// <summary>library.fieldname</summary>
        public const int Level = 20;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK1 = 21;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK2 = 22;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK3 = 23;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC1 = 24;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC2 = 25;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC3 = 26;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN1 = 27;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN2 = 28;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN3 = 29;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD1 = 30;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD2 = 31;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD3 = 32;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL1 = 33;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL2 = 34;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL3 = 35;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec1 = 36;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec2 = 37;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec3 = 38;
        
        /// <summary>library.fieldname</summary>
        public const int FreeP1 = 39;
        
        /// <summary>library.fieldname</summary>
        public const int FreeP2 = 40;
        
        /// <summary>library.fieldname</summary>
        public const int FreeP3 = 41;
        
        /// <summary>library.fieldname</summary>
        public const int Company = 42;
        
        /// <summary>library.fieldname</summary>
        public const int Division = 43;
        
        /// <summary>library.fieldname</summary>
        public const int Country = 44;
        
        /// <summary>library.fieldname</summary>
        public const int ZipCode = 45;
        
        /// <summary>library.fieldname</summary>
        public const int City = 46;
        
        /// <summary>library.fieldname</summary>
        public const int Street = 47;
        
        /// <summary>library.fieldname</summary>
        public const int POBox = 48;
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 49;

        public static int Person;
        
        public static int PCountry;
        
        public static int PPostcode;
        
        public static int PCity;
        
        public static int PStreet;
        
        public static int Tel1;
        
        public static int Tel2;
        
        public static int Fax;
        
        [FieldId("PB", "E-mail1")]
        public static int Email1;
        
        [FieldId("PB", "E-mail2")]
        public static int Email2;
        
        public static int TelMobile;
        
        /// <summary>library.fieldname</summary>
        public const int New = 4010;
        
        /// <summary>library.fieldname</summary>
        public const int Upd = 4011;
        
        /// <summary>library.fieldname</summary>
        public const int DelCd = 4013;
        
        /// <summary>library.fieldname</summary>
        public const int Astnr = 4012;
        
        /// <summary>library.fieldname</summary>
        public const int CmCd = 4014;
        
        public static int Association;
        
        public static int RelationStatNo1;
        
        public static int RelationSeqNo1;
        
        public static int RelationStatNo2;
        
        public static int RelationSeqNo2;
        
        public static int RelationStatNo3;
        
        public static int RelationSeqNo3;
        
        public static int RelationStatNo4;
        
        public static int RelationSeqNo4;
        
        public static int RelationStatNo5;
        
        public static int RelationSeqNo5;
        
        public static int RelationStatNo6;
        
        public static int RelationSeqNo6;
        
        public static int RelationStatNo7;
        
        public static int RelationSeqNo7;
        
        public static int RelationStatNo8;
        
        public static int RelationSeqNo8;
        
        public static int RelationStatNo9;
        
        public static int RelationSeqNo9;
        
        public static int RelationStatNo10;
        
        public static int RelationSeqNo10;
        
        public static int Relation1;
        
        public static int Relation2;
        
        public static int Relation3;
        
        public static int Relation4;
        
        public static int Relation5;
        
        public static int Relation6;
        
        public static int Relation7;
        
        public static int Relation8;
        
        public static int Relation9;
        
        public static int Relation10;
        
        public static int Generated;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
