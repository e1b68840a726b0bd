namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("V1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class EventParticipantFieldIds
    {

        /// <summary>
        /// Original Order CompanyStatNo</summary>
        public const int CompanyStatNo = 0;

        /// <summary>
        /// Original Order CompanySeqNo</summary>
        public const int CompanySeqNo = 1;

        /// <summary>
        /// Original Order PersonStatNo</summary>
        public const int PersonStatNo = 2;

        /// <summary>
        /// Original Order PersonSeqNo</summary>
        public const int PersonSeqNo = 3;

        /// <summary>
        /// Original Order StatNo</summary>
        public const int StatNo = 4;

        /// <summary>
        /// Original Order SeqNo</summary>
        public const int SeqNo = 5;

        /// <summary>
        /// Original Order CampaignStatNo</summary>
        public const int CampaignStatNo = 6;

        /// <summary>
        /// Original Order CampaignSeqNo</summary>
        public const int CampaignSeqNo = 7;

        /// <summary>
        /// Original Order ActivityStatNo</summary>
        public const int ActivityStatNo = 8;

        /// <summary>
        /// Original Order ActivitySeqNo</summary>
        public const int ActivitySeqNo = 9;
        
        /// <summary>
        /// AnschTyp
        /// </summary>
        public const int Type = 10;
        
        /// <summary>
        /// AnschArt
        /// </summary>
        public const int RegistrationType = 11;
        
        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepID = 12;
        
        /// <summary>
        /// MitarbGrp
        /// </summary>
        public const int RepGrpID = 13;
        
        /// <summary>
        /// EinlDat
        /// </summary>
        public const int InvitationDate = 14;
        
        /// <summary>
        /// AnschDat
        /// </summary>
        public const int RegistrationDate = 15;
        
        /// <summary>
        /// BestDat
        /// </summary>
        public const int ConfirmationDate = 16;
        
        /// <summary>
        /// StornDat
        /// </summary>
        public const int CancellationDate = 17;
        
        /// <summary>
        /// Status
        /// </summary>
        public const int Status = 18;

        /// <summary>
        /// Original Order AccomodationCompanyStatNo</summary>
        public const int AccomodationCompanyStatNo = 19;

        /// <summary>
        /// Original Order AccomodationCompanySeqNo</summary>
        public const int AccomodationCompanySeqNo = 20;
        
        /// <summary>
        /// ZimTyp
        /// </summary>
        public const int RoomType = 21;
        
        /// <summary>
        /// ZimBestDat
        /// </summary>
        public const int RoomConfirmationDate = 22;
        
        /// <summary>
        /// Begl
        /// </summary>
        public const int Companions = 23;
        
        /// <summary>
        /// AnreiseDat
        /// </summary>
        public const int JourneyDate = 24;
        
        /// <summary>
        /// AnreiseBef
        /// </summary>
        public const int JourneyTransportation = 25;
        
        /// <summary>
        /// AnreiseBuchNu
        /// </summary>
        public const int JourneyBookingNumber = 26;
        
        /// <summary>
        /// Anreise
        /// </summary>
        public const int Journey = 27;
        
        /// <summary>
        /// Ankuft
        /// </summary>
        public const int Arrival = 28;
        
        /// <summary>
        /// AnreiseUeber
        /// </summary>
        public const int JourneyTransfer = 29;
        
        /// <summary>
        /// AnkufDat
        /// </summary>
        public const int ArrivalDate = 30;
        
        /// <summary>
        /// AnkufZt
        /// </summary>
        public const int ArrivalTime = 31;
        
        /// <summary>
        /// KehrBef
        /// </summary>
        public const int DepartureTransportation = 32;
        
        /// <summary>
        /// KehrBuchNu
        /// </summary>
        public const int DepartureBookingNumber = 33;
        
        /// <summary>
        /// Rueck
        /// </summary>
        public const int Departure = 34;
        
        /// <summary>
        /// AbrDat
        /// </summary>
        public const int DepartureDate = 35;
        
        /// <summary>
        /// AbrZt
        /// </summary>
        public const int DepartureTime = 36;
        
        /// <summary>
        /// KehrUeber
        /// </summary>
        public const int DepartureTransfer = 37;
        
        /// <summary>
        /// Warteliste
        /// </summary>
        public const int Waitlist = 38;
        
        /// <summary>
        /// Wlpos
        /// </summary>
        public const int WaitlistNumber = 39;
        
        /// <summary>
        /// UnterkBew
        /// </summary>
        public const int AccomodationRating = 40;
        
        /// <summary>
        /// VorortBew
        /// </summary>
        public const int EventLocationRating = 41;
        
        /// <summary>
        /// Whrung
        /// </summary>
        public const int Currency = 4005;
        
        /// <summary>
        /// KostTeiln
        /// </summary>
        public const int CostsForParticipation = 43;
        
        /// <summary>
        /// KostUnterk
        /// </summary>
        public const int CostsForAccomodation = 44;
        
        /// <summary>
        /// KostAnreise
        /// </summary>
        public const int CostsForTransportation = 45;
        
        /// <summary>
        /// KostIntern
        /// </summary>
        public const int CostsInternal = 46;

        public const int TenantNo = 4003;

        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int Rep = 48;

        /// <summary>
        /// MitarbGrp
        /// </summary>
        public const int RepGrp = 49;

        /// <summary>
        /// FirmaNu
        /// </summary>
        public const int Company = 50;

        /// <summary>
        /// AnsprNu
        /// </summary>
        public const int Person = 51;

        /// <summary>
        /// AktionStatNu
        /// </summary>
        public const int Campaign = 52;

        /// <summary>
        /// AktivStatNu
        /// </summary>
        public const int Activity = 53;

        /// <summary>
        /// UnterkFirmaStatNu
        /// </summary>
        public const int AccomodationCompany = 54;

        /// <summary>
        /// UnterkFirmLand
        /// </summary>
        public const int AccomodationCompanyCountry = 55;

        /// <summary>
        /// UnterkFirmPlz
        /// </summary>
        public const int AccomodationCompanyZipCode = 56;

        /// <summary>
        /// UnterkFirmOrt
        /// </summary>
        public const int AccomodationCompanyCity = 57;

        /// <summary>
        /// UnterkFirmStr
        /// </summary>
        public const int AccomodationCompanyStreet = 58;

        /// <summary>
        /// Original Order CostsForParticipation2C</summary>
        public const int CostsForParticipation2C = 59;

        /// <summary>
        /// Original Order CostsForAccomodation2C</summary>
        public const int CostsForAccomodation2C = 60;

        /// <summary>
        /// Original Order CostsForTransportation2C</summary>
        public const int CostsForTransportation2C = 61;

        /// <summary>
        /// Original Order CostsInternal2C</summary>
        public const int CostsInternal2C = 62;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int CostsForAttendance = 68;

        public const int CostsForHospitality = 69;

        public const int CostsDonations = 70;

        public const int CostsForRoom = 71;

        public const int CostsOther = 72;

        public const int Costs1 = 73;

        public const int Costs2 = 74;

        public const int CostsForAttendance2C = 75;

        public const int CostsForHospitality2C = 76;

        public const int CostsDonations2C = 77;

        public const int CostsForRoom2C = 78;

        public const int CostsOther2C = 79;

        public const int Costs1_2C = 80;

        public const int Costs2_2C = 81;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
