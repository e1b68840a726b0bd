namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("MA")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class ContactFieldIds
    {
        
        /// <summary>
        /// Comment
        /// </summary>
        public static int Contact;
        
        /// <summary>
        /// Status
        /// </summary>
        public static int Status;
        
        /// <summary>
        /// Date
        /// </summary>
        public static int Date;
        
        /// <summary>
        /// Time
        /// </summary>
        public static int Time;
        
        /// <summary>
        /// Dauer
        /// </summary>
        public static int Duration;
        
        /// <summary>
        /// Einheit
        /// </summary>
        public static int Unit;
        
        /// <summary>
        /// EndZeit
        /// </summary>
        public static int EndTime;
        
        /// <summary>
        /// Kosten
        /// </summary>
        public static int Costs;
        
        /// <summary>
        /// Mitarb
        /// </summary>
        public static int RepID;
        
        /// <summary>
        /// MitarbGrp
        /// </summary>
        public static int RepGrpID;
        
        /// <summary>
        /// Von
        /// </summary>
        public static int ContactByID;
        
        /// <summary>
        /// VonGrp
        /// </summary>
        public static int ContactByGrpID;
        
        /// <summary>
        /// Beteil
        /// </summary>
        public static int ParticipantID;
        
        /// <summary>
        /// Result
        /// </summary>
        public static int Result;
        
        /// <summary>
        /// Aktiv
        /// </summary>
        public static int Activity;
        
        /// <summary>
        /// Ebene
        /// </summary>
        public static int Level;

        /// <summary>
        /// Wiedervorlage
        /// </summary>
        public static int R1;

        /// <summary>
        /// Beschaffung
        /// </summary>
        public static int R2;

        /// <summary>
        /// Infoart
        /// </summary>
        public static int R3;

        /// <summary>
        /// Listenart
        /// </summary>
        public static int R4;

        /// <summary>
        /// Fehlerart
        /// </summary>
        public static int R5;
        
        /// <summary>
        /// Text
        /// </summary>
        public static int Text;
        
        /// <summary>
        /// Priorität
        /// </summary>
        public static int Priority;
        
        /// <summary>
        /// Dokument1
        /// </summary>
        public static int Document1;
        
        /// <summary>
        /// Erledigtbis
        /// </summary>
        public static int FollowUpDate;
        
        /// <summary>
        /// Staffel
        /// </summary>
        public static int OfferStatNo;
        
        /// <summary>
        /// Verk
        /// </summary>
        public static int OfferSeqNo;
        
        /// <summary>
        /// Staffel
        /// </summary>
        public static int OrderStatNo;
        
        /// <summary>
        /// Verk
        /// </summary>
        public static int OrderSeqNo;
        
        /// <summary>
        /// echt
        /// </summary>
        public static int Private;
        
        /// <summary>
        /// Versuche
        /// </summary>
        public static int NoAttempts;
        
        /// <summary>
        /// Zweck
        /// </summary>
        public static int Purpose;
        
        /// <summary>
        /// ZielErs
        /// </summary>
        public static int ActR1;
        
        /// <summary>
        /// ZielLaA
        /// </summary>
        public static int ActR2;
        
        /// <summary>
        /// BollVer
        /// </summary>
        public static int ActR3;
        
        /// <summary>
        /// Wirtlist
        /// </summary>
        public static int ActR4;
        
        /// <summary>
        /// ZielOrd
        /// </summary>
        public static int ActR5;
        
        /// <summary>
        /// FragProt
        /// </summary>
        public static int SurvQuest;
        
        /// <summary>
        /// FragDat
        /// </summary>
        public static int SurvDate;
        
        /// <summary>
        /// Kette1
        /// </summary>
        public static int FreeK1;
        
        /// <summary>
        /// Kette2
        /// </summary>
        public static int FreeK2;
        
        /// <summary>
        /// Kette3
        /// </summary>
        public static int FreeK3;
        
        /// <summary>
        /// Code1
        /// </summary>
        public static int FreeC1;
        
        /// <summary>
        /// Code2
        /// </summary>
        public static int FreeC2;
        
        /// <summary>
        /// Code3
        /// </summary>
        public static int FreeC3;
        
        /// <summary>
        /// Zahl1
        /// </summary>
        public static int FreeN1;
        
        /// <summary>
        /// Zahl2
        /// </summary>
        public static int FreeN2;
        
        /// <summary>
        /// Zahl3
        /// </summary>
        public static int FreeN3;
        
        /// <summary>
        /// Datum1
        /// </summary>
        public static int FreeD1;
        
        /// <summary>
        /// Datum2
        /// </summary>
        public static int FreeD2;
        
        /// <summary>
        /// Datum3
        /// </summary>
        public static int FreeD3;
        
        /// <summary>
        /// Kenner1
        /// </summary>
        public static int FreeL1;
        
        /// <summary>
        /// Kenner2
        /// </summary>
        public static int FreeL2;
        
        /// <summary>
        /// Kenner3
        /// </summary>
        public static int FreeL3;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public static int Company;

        public static int Person;

        public static int Generated;

        public const int Currency = 4005;

        public static int OpportunityStatNo;

        public static int OpportunitySeqNo;

        public static int CoGrp;

        public static int CoNo;

        public static int PeGrp;

        public static int PeNo;

        public static int Subject;

        public static int StatNo;

        public static int SeqNo;

        /// <summary>
        /// (mit Arb.)
        /// </summary>
        public static int ExtCalendar;

        public static int ActivityStatNo;

        public static int ActivitySeqNo;

        public static int ContactStatNo;

        public static int ContactSeqNo;

        public static int CampaignStatNo;

        public static int CampaignSeqNo;

        public static int Rep;

        public static int ContactBy;

        public static int RepGrp;

        public static int ContactByGrp;

        public static int Participants;

        public static int EndDate;

        public static int External;

        /// <summary>
        /// WvDauer
        /// </summary>
        public static int ReminderDur;

        /// <summary>
        /// WvEinheit
        /// </summary>
        public static int ReminderUnit;

        public static int RepetitionStatNo;

        /// <summary>
        /// ErinEskal
        /// </summary>
        public static int TodoEscal;

        /// <summary>
        /// ErinBisDat
        /// </summary>
        public static int TodoUntilDate;

        /// <summary>
        /// ErinBisZt
        /// </summary>
        public static int TodoUntilTime;

        /// <summary>
        /// ErinAntw
        /// </summary>
        public static int TodoReply;

        /// <summary>
        /// ErinInfo
        /// </summary>
        public static int TodoInform;

        public const int TenantNo = 4003;

        public static int EventLocation;

        public static int Todo;

        public static int Fixed;

        public static int Opportunity;

        [FieldId("MA", "Ref-Activity")]
        public static int RefActivity;

        public static int Offer;

        public static int ProblemResolution;

        public static int Campaign;

        public static int PhoneResponse;

        /// <summary>
        /// Master
        /// </summary>
        public static int IsMasterContact;

        /// <summary>
        /// Serie
        /// </summary>
        public static int IsSerialContact;

        /// <summary>
        /// RefKontakt
        /// </summary>
        public static int RefContact;

        public static int SerialModificationFlag;

        public static int ProblemResolutionStatNo;

        public static int ProblemResolutionSeqNo;

        public static int QuestionnaireStatNo;

        public static int QuestionnaireSeqNo;

        public static int ShowAs;

        public static int IdeaStatNo;

        public static int IdeaSeqNo;

        public static int Idea;

        public static int SocCommLayer;

        public static int SocType;

        public static int GuidMsg;

        public static int PostExtId;

        public static int GuidTwist;

        public static int Url;

        public static int SocOutboundKey;

        public static int SalesCycleStatNo;

        public static int SalesCycleSeqNo;

        public static int SalesCycle;

        public static int Suggested;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
