namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AO")]
    public static class ActivityProtocolFieldIds
    {
        public const Int32 ActivityStatNo         = 0;
        public const Int32 ActivitySeqNo          = 1;
        public const Int32 StatNo                 = 2;
        public const Int32 SeqNo                  = 3;
        public const Int32 Date                   = 4;
        public const Int32 Time                   = 5;
        public const Int32 AutoStart              = 6;
        public const Int32 Process                = 7;
        public const Int32 PackageNo              = 8;
        public const Int32 Status                 = 9;
        public const Int32 ErrorNo                = 10;
        public const Int32 Error                  = 11;
        public const Int32 DurationinMinutes      = 12;
        public const Int32 StatNo2                = 13;
        public const Int32 RepID                  = 14;
        public const Int32 Username               = 15;
        public const Int32 NumberinSelection      = 16;
        public const Int32 NoofDeclComp           = 17;
        public const Int32 NoofDeclPers           = 18;
        public const Int32 NoofTargetGrps         = 19;
        public const Int32 NoofContacts           = 20;
        public const Int32 NoofMailings           = 21;
        public const Int32 NoofWorkOrders         = 22;
        public const Int32 NoofEmails             = 23;
        public const Int32 NoofSMSMsgs            = 24;
        public const Int32 NoofFaxes              = 25;
        public const Int32 NoofLetters            = 26;
        public const Int32 ControlFile            = 27;
        public const Int32 LogFile                = 28;
        public const Int32 Stations               = 29;
        public const Int32 Rep                    = 30;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
    }
}
