namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the Prospect dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("II")]
    public static class ProspectFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int CoGrp = 0;
        
        /// <summary>library.fieldname</summary>
        public const int CoNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int PeGrp = 2;
        
        /// <summary>library.fieldname</summary>
        public const int PeNo = 3;
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 4;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 5;
        
        /// <summary>library.fieldname</summary>
        public const int Password = 6;
        
        /// <summary>library.fieldname</summary>
        public const int Cookie = 7;
        
        /// <summary>library.fieldname</summary>
        public const int CookieText = 8;
        
        /// <summary>library.fieldname</summary>
        public const int Hits = 9;
        
        /// <summary>library.fieldname</summary>
        public const int MainInterest = 10;
        
        /// <summary>library.fieldname</summary>
        public const int INetSource = 11;
        
        /// <summary>library.fieldname</summary>
        public const int OrigText = 12;
        
        /// <summary>library.fieldname</summary>
        public const int Company = 13;
        
        /// <summary>library.fieldname</summary>
        public const int Division = 14;
        
        /// <summary>library.fieldname</summary>
        public const int Country = 15;
        
        /// <summary>library.fieldname</summary>
        public const int ZipCode = 16;
        
        /// <summary>library.fieldname</summary>
        public const int Postcode = 17;
        
        /// <summary>library.fieldname</summary>
        public const int City = 18;
        
        /// <summary>library.fieldname</summary>
        public const int Borough = 19;
        
        /// <summary>library.fieldname</summary>
        public const int Street = 20;
        
        /// <summary>library.fieldname</summary>
        public const int ZipCodePOBox = 21;
        
        /// <summary>library.fieldname</summary>
        public const int POBox = 22;
        
        /// <summary>library.fieldname</summary>
        public const int County = 23;
        
        /// <summary>library.fieldname</summary>
        public const int CountryCode = 24;
        
        /// <summary>library.fieldname</summary>
        public const int AreaCode = 25;
        
        /// <summary>library.fieldname</summary>
        public const int Tel = 26;
        
        /// <summary>library.fieldname</summary>
        public const int Telex = 27;
        
        /// <summary>library.fieldname</summary>
        public const int Fax = 28;
        
        /// <summary>library.fieldname</summary>
        public const int Email = 29;
        
        /// <summary>library.fieldname</summary>
        public const int Email2 = 30;
        
        /// <summary>library.fieldname</summary>
        public const int Sex = 31;
        
        /// <summary>library.fieldname</summary>
        public const int Title = 32;
        
        /// <summary>library.fieldname</summary>
        public const int LastName = 33;
        
        /// <summary>library.fieldname</summary>
        public const int FirstName = 34;
        
        /// <summary>library.fieldname</summary>
        public const int Tel1 = 35;
        
        /// <summary>library.fieldname</summary>
        public const int Tel2 = 36;
        
        /// <summary>library.fieldname</summary>
        public const int PFax = 37;
        
        /// <summary>library.fieldname</summary>
        public const int PEmail = 38;
        
        /// <summary>library.fieldname</summary>
        public const int PEmail2 = 39;
        
        /// <summary>library.fieldname</summary>
        public const int Division2 = 40;
        
        /// <summary>library.fieldname</summary>
        public const int Position = 41;
        
        /// <summary>library.fieldname</summary>
        public const int Lang = 42;
        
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
        public const int Sector = 48;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK1 = 49;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK2 = 50;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK3 = 51;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC1 = 52;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC2 = 53;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC3 = 54;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC4 = 55;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC5 = 56;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN1 = 57;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN2 = 58;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN3 = 59;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD1 = 60;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD2 = 61;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD3 = 62;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL1 = 63;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL2 = 64;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL3 = 65;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL4 = 66;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL5 = 67;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec1 = 68;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec2 = 69;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec3 = 70;
        
        /// <summary>library.fieldname</summary>
        public const int RefCompany = 71;
        
        /// <summary>library.fieldname</summary>
        public const int Person = 72;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
