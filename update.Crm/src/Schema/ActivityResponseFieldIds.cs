namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AN")]
    public static class ActivityResponseFieldIds
    {
        public const Int32 ActivityStatNo         = 0;
        public const Int32 ActivitySeqNo          = 1;
        public const Int32 Activity               = 2;
        public const Int32 ActResponse            = 3;
        public const Int32 StatNo                 = 4;
        public const Int32 SeqNo                  = 5;
        public const Int32 CampaignStatNo         = 6;
        public const Int32 CampaignSeqNo          = 7;
        public const Int32 Email                  = 8;
        public const Int32 Code                   = 9;
        public const Int32 MaxNumberofAttempts    = 10;
        public const Int32 FollowupActStatNo      = 11;
        public const Int32 FollowupActNo          = 12;
        public const Int32 ActualNumber           = 13;
        public const Int32 TargetNumber           = 14;
        public const Int32 IndividualPoints       = 15;
        public const Int32 ConnectionType         = 17;
        public const Int32 ActivityFormat         = 18;
        public const Int32 CondCompany            = 19;
        public const Int32 CondPerson             = 20;
        public const Int32 File                   = 21;
        public const Int32 CondFile               = 22;
        public const Int32 FollowupAct            = 23;
        public const Int32 FollowupActLevel       = 24;
        public const Int32 FollowupActVariant     = 25;
        public const Int32 FollowupActName        = 26;
        public const Int32 FollowupActKey         = 27;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public const Int32 Result                 = 33;
        public const Int32 Registration           = 34;
        public const Int32 Participation          = 35;
        public const Int32 LyrisEmailResponseUrl  = 36;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
    }
}
