namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AG")]
    public static class ActivityTargetGroupFieldIds
    {
        public const Int32 CoGrp                  = 0;
        public const Int32 CoNo                   = 1;
        public const Int32 PeGrp                  = 2;
        public const Int32 PeNo                   = 3;
        public const Int32 ActivityStatNo         = 4;
        public const Int32 ActivitySeqNo          = 5;
        public const Int32 RepID                  = 6;
        public const Int32 RepGrpID               = 7;
        public const Int32 Activity               = 8;
        public const Int32 ActResponse            = 9;
        public const Int32 Inactive               = 10;
        public const Int32 Generated              = 11;
        public const Int32 Executed               = 12;
        public const Int32 LinkType               = 4006;
        public const Int32 LinkStatNo             = 4007;
        public const Int32 LinkSeqNo              = 4008;
        public const Int32 Rep                    = 16;
        public const Int32 RepGrp                 = 17;
        public const Int32 Company                = 18;
        public const Int32 Person                 = 19;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public const Int32 Link                   = 25;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
        public const Int32 LyrisContactId         = 27;
        public const Int32 LyrisMessageId         = 28;
        public const Int32 LyrisMailingListId     = 29;
    }
}
