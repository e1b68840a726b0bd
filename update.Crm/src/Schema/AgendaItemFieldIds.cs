namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("V4")]
    public static class AgendaItemFieldIds
    {
        public const Int32 CompanyStatNo          = 0;
        public const Int32 CompanySeqNo           = 1;
        public const Int32 PersonStatNo           = 2;
        public const Int32 PersonSeqNo            = 3;
        public const Int32 StatNo                 = 4;
        public const Int32 SeqNo                  = 5;
        public const Int32 CampaignStatNo         = 6;
        public const Int32 CampaignSeqNo          = 7;
        public const Int32 ActivityStatNo         = 8;
        public const Int32 ActivitySeqNo          = 9;
        public const Int32 TopicStatNo            = 10;
        public const Int32 TopicSeqNo             = 11;
        public const Int32 Title                  = 12;
        public const Int32 AccomodationCompanyStatNo = 13;
        public const Int32 AccomodationCompanySeqNo = 14;
        public const Int32 Room                   = 15;
        public const Int32 Currency               = 4005;
        public const Int32 Costs                  = 17;
        public const Int32 InvitationDate         = 18;
        public const Int32 ConfirmationDate       = 19;
        public const Int32 Text                   = 20;
        public const Int32 StartDate              = 21;
        public const Int32 StartTime              = 22;
        public const Int32 EndDate                = 23;
        public const Int32 EndTime                = 24;
        public const Int32 TopicRating            = 25;
        public const Int32 SpeechRating           = 26;
        public const Int32 Fees                   = 27;
        public const Int32 TenantNo               = 4003;
        public const Int32 TopicTitle             = 29;
        public const Int32 TopicDescription       = 30;
        public const Int32 Company                = 31;
        public const Int32 Person                 = 32;
        public const Int32 Campaign               = 33;
        public const Int32 Activity               = 34;
        public const Int32 Topic                  = 35;
        public const Int32 AccomodationCompany    = 36;
        public const Int32 Costs2C                = 37;
        public const Int32 Fees2C                 = 38;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public const Int32 TopicRatingAnonSum     = 44;
        public const Int32 TopicRatingAnonCount   = 45;
        public const Int32 SpeechRatingAnonSum    = 46;
        public const Int32 SpeechRatingAnonCount  = 47;
        public const Int32 CostsFees              = 48;
        public const Int32 CostsForHospitality    = 49;
        public const Int32 CostsFees2C            = 50;
        public const Int32 CostsForHospitality2C  = 51;
        public const Int32 EquipmentStatNo        = 52;
        public const Int32 EquipmentSeqNo         = 53;
        public const Int32 Equipment              = 54;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
    }
}
