namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("CP")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class ContactPersonFieldIds
    {

        public const int CoGrp = 0;

        public const int CoNo = 1;

        public const int PeGrp = 2;

        public const int PeNo = 3;

        /// <summary>
        /// Anspr
        /// </summary>
        public const int StatNo = 4;

        /// <summary>
        /// Anspr
        /// </summary>
        public const int SeqNo = 5;

        /// <summary>
        /// AbteilNu
        /// </summary>
        public const int IntAddr = 6;

        /// <summary>
        /// Bezeich
        /// </summary>
        public const int JobTitle = 7;

        /// <summary>
        /// Telefon
        /// </summary>
        public const int Tel1 = 8;

        /// <summary>
        /// Telefon2
        /// </summary>
        public const int Tel2 = 9;

        /// <summary>
        /// Fax
        /// </summary>
        public const int Fax = 10;

        /// <summary>
        /// TelefonG
        /// </summary>
        public const int TelMobile = 11;
        
        /// <summary>
        /// Email
        /// </summary>
        public const int Email = 12;
        
        /// <summary>
        /// Prioritaet
        /// </summary>
        public const int Priority = 13;
        
        /// <summary>
        /// Qualitaet
        /// </summary>
        public const int LeadStatus = 14;
        
        /// <summary>
        /// Einfluss
        /// </summary>
        public const int Influence = 15;
        
        /// <summary>
        /// Sparte
        /// </summary>
        public const int Division = 16;
        
        /// <summary>
        /// Position
        /// </summary>
        public const int Position = 17;
        
        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepID = 18;
        
        /// <summary>
        /// MitarbGrp
        /// </summary>
        public const int RepGrpID = 19;
        
        /// <summary>
        /// Mitarb2Nu
        /// </summary>
        public const int Rep2ID = 20;
        
        /// <summary>
        /// Mitarb2Grp
        /// </summary>
        public const int Rep2GrpID = 21;
        
        /// <summary>
        /// Kennzeich
        /// </summary>
        public const int Label = 22;
        
        /// <summary>
        /// Anrede
        /// </summary>
        public const int Salutation = 23;
        
        /// <summary>
        /// Geschkarte
        /// </summary>
        public const int Gift = 24;
        
        /// <summary>
        /// Rating
        /// </summary>
        public const int Ranking = 25;
        
        /// <summary>
        /// Frequenz
        /// </summary>
        public const int VisitFrq = 26;
        
        /// <summary>
        /// Einheit
        /// </summary>
        public const int VisitUnit = 27;
        
        /// <summary>
        /// Wochentag
        /// </summary>
        public const int VisitDay = 28;
        
        /// <summary>
        /// Von
        /// </summary>
        public const int VisitFrom = 29;
        
        /// <summary>
        /// Bis
        /// </summary>
        public const int VisitTo = 30;
        
        /// <summary>
        /// Frequenz
        /// </summary>
        public const int TelFrq = 31;
        
        /// <summary>
        /// Einheit
        /// </summary>
        public const int TelUnit = 32;
        
        /// <summary>
        /// Wochentag
        /// </summary>
        public const int TelDay = 33;
        
        /// <summary>
        /// Von
        /// </summary>
        public const int TelFrom = 34;
        
        /// <summary>
        /// Bis
        /// </summary>
        public const int TelTo = 35;
        
        /// <summary>
        /// LeistVon
        /// </summary>
        public const int LvDatefr = 36;
        
        /// <summary>
        /// LeistBis
        /// </summary>
        public const int LvDateto = 37;
        
        /// <summary>
        /// LtrVon
        /// </summary>
        public const int LtDatefr = 38;
        
        /// <summary>
        /// LtrBis
        /// </summary>
        public const int LtDateto = 39;
        
        /// <summary>
        /// AusAkt
        /// </summary>
        public const int ExclActivity = 40;
        
        /// <summary>
        /// AusAuswahl
        /// </summary>
        public const int ExclSelection = 41;
        
        /// <summary>
        /// LetzKontDat
        /// </summary>
        public const int LastContact = 42;
        
        /// <summary>
        /// ZufrStand
        /// </summary>
        public const int SatisfLevel = 43;
        
        /// <summary>
        /// OrgaGrpNu
        /// </summary>
        public const int MergeCoGr = 44;
        
        /// <summary>
        /// OrgaNu
        /// </summary>
        public const int MergeCoNo = 45;
        
        /// <summary>
        /// ChefGrpNu
        /// </summary>
        public const int MergePeGr = 46;
        
        /// <summary>
        /// ChefNu
        /// </summary>
        public const int MergePeNo = 47;

        public const int TenantNo = 4003;

        public const int PreferredChannel = 49;

        public const int Rep = 50;

        public const int RepGrp = 51;

        public const int Rep2 = 52;

        public const int Rep2Grp = 53;

        public const int Company = 54;

        public const int Person = 55;

        public static int FreeK1;

        public static int FreeK2;

        public static int FreeK3;

        public static int FreeC1;

        public static int FreeC2;

        public static int FreeC3;

        public static int FreeN1;

        public static int FreeN2;

        public static int FreeN3;

        public static int FreeD1;

        public static int FreeD2;

        public static int FreeD3;

        public static int FreeDec1;

        public static int FreeDec2;

        public static int FreeDec3;

        public static int FreeL1;

        public static int FreeL2;

        public static int FreeL3;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        /// <summary>
        /// LinkedIn_URL
        /// </summary>
        public static int LinkedInURL;

        /// <summary>
        /// Xing_URL
        /// </summary>
        public static int XingURL;

        /// <summary>
        /// Twitter_URL
        /// </summary>
        public static int TwitterURL;

        /// <summary>
        /// GooglePlus_URL
        /// </summary>
        public static int GooglePlusURL;

        /// <summary>
        /// Facebook_URL
        /// </summary>
        public static int FacebookURL;

        /// <summary>
        /// Inaktiv
        /// </summary>
        public static int Inactive;

        /// <summary>
        /// Ausschlussgrund
        /// </summary>
        public static int ReasonForExclusion;

        /// <summary>
        /// AktivSeit
        /// </summary>
        public static int ActiveSince;

        /// <summary>
        /// InaktivSeit
        /// </summary>
        public static int InactiveSince;

        /// <summary>
        /// InaktivMitarbNu
        /// </summary>
        public static int DeactivatedByRepID;

        /// <summary>
        /// InaktivMitarb
        /// </summary>
        public static int DeactivatedByRep;

        /// <summary>
        /// Ausschlussgrund_I
        /// </summary>
        public static int ReasonForExclusionFI;

        /// <summary>
        /// Ausschlussgrund_T
        /// </summary>
        public static int ReasonForExclusionPE;

        /// <summary>
        /// Skype_BID
        /// </summary>
        public static int SkypeForBusinessID;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
