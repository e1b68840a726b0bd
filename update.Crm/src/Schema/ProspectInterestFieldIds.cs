namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the ProspectInterest dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("I5")]
    public static class ProspectInterestFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int CoGrp = 0;
        
        /// <summary>library.fieldname</summary>
        public const int CoNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int PeGrp = 2;
        
        /// <summary>library.fieldname</summary>
        public const int PeNo = 3;
        
        /// <summary>library.fieldname</summary>
        public const int ProspectStatNo = 4;
        
        /// <summary>library.fieldname</summary>
        public const int ProspectSeqNo = 5;
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 6;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 7;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp1 = 8;
        
        /// <summary>library.fieldname</summary>
        public const int Interest1 = 9;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp2 = 10;
        
        /// <summary>library.fieldname</summary>
        public const int Interest2 = 11;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp3 = 12;
        
        /// <summary>library.fieldname</summary>
        public const int Interest3 = 13;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp4 = 14;
        
        /// <summary>library.fieldname</summary>
        public const int Interest4 = 15;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp5 = 16;
        
        /// <summary>library.fieldname</summary>
        public const int Interest5 = 17;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp6 = 18;
        
        /// <summary>library.fieldname</summary>
        public const int Interest6 = 19;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp7 = 20;
        
        /// <summary>library.fieldname</summary>
        public const int Interest7 = 21;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp8 = 22;
        
        /// <summary>library.fieldname</summary>
        public const int Interest8 = 23;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp9 = 24;
        
        /// <summary>library.fieldname</summary>
        public const int Interest9 = 25;
        
        /// <summary>library.fieldname</summary>
        public const int InterestGrp10 = 26;
        
        /// <summary>library.fieldname</summary>
        public const int Interest10 = 27;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK1 = 28;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK2 = 29;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK3 = 30;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK4 = 31;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK5 = 32;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK6 = 33;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK7 = 34;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK8 = 35;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK9 = 36;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK10 = 37;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC1 = 38;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC2 = 39;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC3 = 40;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC4 = 41;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC5 = 42;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC6 = 43;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC7 = 44;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC8 = 45;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC9 = 46;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC10 = 47;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN1 = 48;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN2 = 49;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN3 = 50;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN4 = 51;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN5 = 52;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN6 = 53;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN7 = 54;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN8 = 55;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN9 = 56;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN10 = 57;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD1 = 58;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD2 = 59;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD3 = 60;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD4 = 61;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD5 = 62;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD6 = 63;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD7 = 64;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD8 = 65;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD9 = 66;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD10 = 67;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL1 = 68;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL2 = 69;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL3 = 70;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL4 = 71;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL5 = 72;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL6 = 73;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL7 = 74;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL8 = 75;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL9 = 76;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL10 = 77;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec1 = 78;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec2 = 79;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec3 = 80;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec4 = 81;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec5 = 82;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec6 = 83;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec7 = 84;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec8 = 85;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec9 = 86;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec10 = 87;
        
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
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
