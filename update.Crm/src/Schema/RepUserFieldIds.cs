namespace update.Crm.Schema {
    
    using System;
    
    
    /// <summary>
    ///   Contains field ids of the RepUser dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("ID")]
    public static class RepUserFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 0;
        
        /// <summary>library.fieldname</summary>
        public const int RightsGrpID = 1;
        
        /// <summary>library.fieldname</summary>
        public const int OrgGrpID = 2;
        
        /// <summary>library.fieldname</summary>
        public const int Name = 3;
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 4;
        
        /// <summary>library.fieldname</summary>
        public const int StatAccRight = 5;
        
        /// <summary>library.fieldname</summary>
        public const int GrpAccRight = 6;
        
        /// <summary>library.fieldname</summary>
        public const int RepAccRight = 7;
        
        /// <summary>library.fieldname</summary>
        public const int AccessRight = 8;
        
        /// <summary>library.fieldname</summary>
        public const int Sex = 9;
        
        /// <summary>library.fieldname</summary>
        public const int Title = 10;
        
        /// <summary>library.fieldname</summary>
        public const int LastName = 11;
        
        /// <summary>library.fieldname</summary>
        public const int FirstName = 12;
        
        /// <summary>library.fieldname</summary>
        public const int Country = 13;
        
        /// <summary>library.fieldname</summary>
        public const int ZipCode = 14;
        
        /// <summary>library.fieldname</summary>
        public const int City = 15;
        
        /// <summary>library.fieldname</summary>
        public const int Street = 16;
        
        /// <summary>library.fieldname</summary>
        public const int CountryCode = 17;
        
        /// <summary>library.fieldname</summary>
        public const int AreaCode = 18;
        
        /// <summary>library.fieldname</summary>
        public const int Tel1 = 19;
        
        /// <summary>library.fieldname</summary>
        public const int Tel2 = 20;
        
        /// <summary>library.fieldname</summary>
        public const int Fax = 21;
        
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
        public const int Email1 = 27;
        
        /// <summary>library.fieldname</summary>
        public const int TMRep = 28;
        
        /// <summary>library.fieldname</summary>
        public const int Mofromam = 29;
        
        /// <summary>library.fieldname</summary>
        public const int Motoam = 30;
        
        /// <summary>library.fieldname</summary>
        public const int Mofrompm = 31;
        
        /// <summary>library.fieldname</summary>
        public const int Motopm = 32;
        
        /// <summary>library.fieldname</summary>
        public const int Tufromam = 33;
        
        /// <summary>library.fieldname</summary>
        public const int Tutoam = 34;
        
        /// <summary>library.fieldname</summary>
        public const int Tufrompm = 35;
        
        /// <summary>library.fieldname</summary>
        public const int Tutopm = 36;
        
        /// <summary>library.fieldname</summary>
        public const int Wefromam = 37;
        
        /// <summary>library.fieldname</summary>
        public const int Wetoam = 38;
        
        /// <summary>library.fieldname</summary>
        public const int Wefrompm = 39;
        
        /// <summary>library.fieldname</summary>
        public const int Wetopm = 40;
        
        /// <summary>library.fieldname</summary>
        public const int Thfromam = 41;
        
        /// <summary>library.fieldname</summary>
        public const int Thtoam = 42;
        
        /// <summary>library.fieldname</summary>
        public const int Thfrompm = 43;
        
        /// <summary>library.fieldname</summary>
        public const int Thtopm = 44;
        
        /// <summary>library.fieldname</summary>
        public const int Frfromam = 45;
        
        /// <summary>library.fieldname</summary>
        public const int Frtoam = 46;
        
        /// <summary>library.fieldname</summary>
        public const int Frfrompm = 47;
        
        /// <summary>library.fieldname</summary>
        public const int Frtopm = 48;
        
        /// <summary>library.fieldname</summary>
        public const int Safromam = 49;
        
        /// <summary>library.fieldname</summary>
        public const int Satoam = 50;
        
        /// <summary>library.fieldname</summary>
        public const int Safrompm = 51;
        
        /// <summary>library.fieldname</summary>
        public const int Satopm = 52;
        
        /// <summary>library.fieldname</summary>
        public const int Sufromam = 53;
        
        /// <summary>library.fieldname</summary>
        public const int Sutoam = 54;
        
        /// <summary>library.fieldname</summary>
        public const int Sufrompm = 55;
        
        /// <summary>library.fieldname</summary>
        public const int Sutopm = 56;
        
        /// <summary>library.fieldname</summary>
        public const int LanguageNo = 57;
        
        /// <summary>library.fieldname</summary>
        public const int Lang = 58;
        
        /// <summary>library.fieldname</summary>
        public const int Desktop = 59;
        
        /// <summary>library.fieldname</summary>
        public const int CoGrp = 60;
        
        /// <summary>library.fieldname</summary>
        public const int CoNo = 61;
        
        /// <summary>library.fieldname</summary>
        public const int PeGrp = 62;
        
        /// <summary>library.fieldname</summary>
        public const int PeNo = 63;
        
        /// <summary>library.fieldname</summary>
        public const int TenantNo = 4003;
        
        /// <summary>library.fieldname</summary>
        public const int TenantName = 65;
        
        /// <summary>library.fieldname</summary>
        public const int Email2 = 66;
        
        /// <summary>library.fieldname</summary>
        public const int EmailPriv = 67;
        
        /// <summary>library.fieldname</summary>
        public const int Type = 68;
        
        /// <summary>library.fieldname</summary>
        public const int Inactive = 69;
        
        /// <summary>library.fieldname</summary>
        public const int Public = 70;
        
        /// <summary>library.fieldname</summary>
        public const int GrpLeaderID = 71;
        
        /// <summary>library.fieldname</summary>
        public const int SuperiorID = 72;
        
        /// <summary>library.fieldname</summary>
        public const int DeputyID = 73;
        
        /// <summary>library.fieldname</summary>
        public const int OwnerID = 74;
        
        /// <summary>library.fieldname</summary>
        public const int ExtSystem = 75;
        
        /// <summary>library.fieldname</summary>
        public const int ExtKey = 76;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK1 = 77;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK2 = 78;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK3 = 79;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC1 = 80;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC2 = 81;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC3 = 82;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN1 = 83;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN2 = 84;
        
        /// <summary>library.fieldname</summary>
        public const int FreeN3 = 85;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD1 = 86;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD2 = 87;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD3 = 88;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL1 = 89;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL2 = 90;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL3 = 91;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec1 = 92;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec2 = 93;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec3 = 94;
        
        /// <summary>library.fieldname</summary>
        public const int RightsGrp = 95;
        
        /// <summary>library.fieldname</summary>
        public const int OrgGrp = 96;
        
        /// <summary>library.fieldname</summary>
        public const int GrpLeader = 97;
        
        /// <summary>library.fieldname</summary>
        public const int Superior = 98;
        
        /// <summary>library.fieldname</summary>
        public const int Deputy = 99;
        
        /// <summary>library.fieldname</summary>
        public const int Owner = 100;
        
        /// <summary>library.fieldname</summary>
        public const int TelephoneStandardProfile = 101;
        
        /// <summary>library.fieldname</summary>
        public const int TelephoneProfiles = 102;
        
        /// <summary>library.fieldname</summary>
        public const int Internal = 103;
        
        /// <summary>library.fieldname</summary>
        public const int Role = 104;
        
        /// <summary>library.fieldname</summary>
        public const int IndividualWorkingTime = 105;
        
        /// <summary>library.fieldname</summary>
        public const int HierarchyCode = 106;
        
        /// <summary>library.fieldname</summary>
        public const int Signature = 107;
        
        /// <summary>library.fieldname</summary>
        public const int UseSyncSettings = 108;
        
        /// <summary>library.fieldname</summary>
        public const int SyncEmails = 109;
        
        /// <summary>library.fieldname</summary>
        public const int SyncContacts = 110;
        
        /// <summary>library.fieldname</summary>
        public const int SyncAppointments = 111;
        
        /// <summary>library.fieldname</summary>
        public const int Company = 112;
        
        /// <summary>library.fieldname</summary>
        public const int Person = 113;
        
        /// <summary>library.fieldname</summary>
        public const int SyncTasks = 114;
        
        /// <summary>library.fieldname</summary>
        public const int OfflineUser = 115;
        
        /// <summary>library.fieldname</summary>
        public const int OfflineStatInit = 116;
        
        /// <summary>library.fieldname</summary>
        public const int OfflineStatNo = 117;
        
        /// <summary>library.fieldname</summary>
        public const int OfflineStatName = 118;
        
        /// <summary>library.fieldname</summary>
        public const int UserName = 119;
        
        /// <summary>library.fieldname</summary>
        public const int Calendar = 120;
        
        /// <summary>library.fieldname</summary>
        public const int Latitude = 121;
        
        /// <summary>library.fieldname</summary>
        public const int Longitude = 122;
        
        /// <summary>library.fieldname</summary>
        public const int GeoCoordPrecision = 123;
        
        /// <summary>library.fieldname</summary>
        public const int GeoCoordLastUpdated = 124;
        
        /// <summary>library.fieldname</summary>
        public const int WebConfiguration = 125;
        
        /// <summary>library.fieldname</summary>
        public const int RasConfiguration = 126;

        /// <summary>library.fieldname</summary>

        public const int TabletConfiguration = 127;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
