namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("I6")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class EventTableFieldIds
    {
        
        /// <summary>
        /// VeranstStatNu
        /// </summary>
        public const int StatNo = 0;
        
        /// <summary>
        /// VeranstSubNu
        /// </summary>
        public const int SeqNo = 1;
        
        /// <summary>
        /// Beginndatum
        /// </summary>
        public const int StartDate = 2;
        
        /// <summary>
        /// Endedatum
        /// </summary>
        public const int EndDate = 3;
        
        /// <summary>
        /// DatumAusUhr
        /// </summary>
        public const int DeleteAutomatically = 4;
        
        /// <summary>
        /// Betreff
        /// </summary>
        public const int Subject = 5;
        
        /// <summary>
        /// Kategorie
        /// </summary>
        public const int EventCategory = 6;
        
        /// <summary>
        /// Verknpfung
        /// </summary>
        public const int Link = 7;
        
        /// <summary>
        /// Bild
        /// </summary>
        public const int Image = 8;
        
        /// <summary>
        /// StatNrDok1
        /// </summary>
        public const int Document1 = 9;
        
        /// <summary>
        /// StatNrDok2
        /// </summary>
        public const int Document2 = 10;
        
        /// <summary>
        /// StatNrDok3
        /// </summary>
        public const int Document3 = 11;
        
        /// <summary>
        /// StatNrDok4
        /// </summary>
        public const int Document4 = 12;
        
        /// <summary>
        /// StatNrDok5
        /// </summary>
        public const int Document5 = 13;
        
        /// <summary>
        /// Stwort1
        /// </summary>
        public const int Headword1 = 14;
        
        /// <summary>
        /// Stwort2
        /// </summary>
        public const int Headword2 = 15;
        
        /// <summary>
        /// Stwort3
        /// </summary>
        public const int Headword3 = 16;
        
        /// <summary>
        /// Stwort4
        /// </summary>
        public const int Headword4 = 17;
        
        /// <summary>
        /// Stwort5
        /// </summary>
        public const int Headword5 = 18;
        
        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepID = 19;
        
        /// <summary>
        /// Kriteriumintgrp
        /// </summary>
        public const int Critinterestgrp = 20;
        
        /// <summary>
        /// Interessen
        /// </summary>
        public const int Critinterests = 21;
        
        /// <summary>
        /// Kriteriumland
        /// </summary>
        public const int Critcountry = 22;
        
        /// <summary>
        /// Kriteriumgebiet
        /// </summary>
        public const int Critarea = 23;
        
        /// <summary>
        /// Kriteriumbranche
        /// </summary>
        public const int Critbranch = 24;
        
        /// <summary>
        /// Kriteriumstatus
        /// </summary>
        public const int Critleadstatus = 25;
        
        /// <summary>
        /// Aktarbanbd
        /// </summary>
        public const int ActivityEvent = 26;
        
        /// <summary>
        /// Kette1
        /// </summary>
        public const int FreeK1 = 27;
        
        /// <summary>
        /// Kette2
        /// </summary>
        public const int FreeK2 = 28;
        
        /// <summary>
        /// Kette3
        /// </summary>
        public const int FreeK3 = 29;
        
        /// <summary>
        /// Kette4
        /// </summary>
        public const int FreeK4 = 30;
        
        /// <summary>
        /// Kette5
        /// </summary>
        public const int FreeK5 = 31;
        
        /// <summary>
        /// Kenner1
        /// </summary>
        public const int FreeL1 = 32;
        
        /// <summary>
        /// Kenner2
        /// </summary>
        public const int FreeL2 = 33;
        
        /// <summary>
        /// Kenner3
        /// </summary>
        public const int FreeL3 = 34;
        
        /// <summary>
        /// Kenner4
        /// </summary>
        public const int FreeL4 = 35;
        
        /// <summary>
        /// Kenner5
        /// </summary>
        public const int FreeL5 = 36;
        
        /// <summary>
        /// Code1
        /// </summary>
        public const int FreeC1 = 37;
        
        /// <summary>
        /// Code2
        /// </summary>
        public const int FreeC2 = 38;
        
        /// <summary>
        /// Text
        /// </summary>
        public const int Text = 39;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        /// <summary>
        /// AktivStatNu
        /// </summary>
        public const int ActivityStatNo = 45;

        /// <summary>
        /// AktivSubNu
        /// </summary>
        public const int ActivitySeqNo = 46;

        /// <summary>
        /// Aktiv
        /// </summary>
        public const int Activity = 47;

        /// <summary>
        /// Ebene
        /// </summary>
        public const int Level = 48;

        public const int TenantNo = 4003;

        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepGrpID = 51;

        /// <summary>
        /// Mitarb
        /// </summary>
        public const int Rep = 52;

        /// <summary>
        /// MitarbGrp
        /// </summary>
        public const int RepGrp = 53;

        /// <summary>
        /// Original Order RefActivity</summary>
        public const int RefActivity = 54;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
