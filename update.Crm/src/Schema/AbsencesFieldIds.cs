namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("A3")]
    public static class AbsencesFieldIds
    {
        public const Int32 StatNo                 = 0;
        public const Int32 SeqNo                  = 1;
        public const Int32 RepGrpID               = 2;
        public const Int32 RepID                  = 3;
        public const Int32 Reason                 = 4;
        public const Int32 StartDate              = 5;
        public const Int32 StartTime              = 6;
        public const Int32 Duration               = 7;
        public const Int32 Unit                   = 8;
        public const Int32 DurationInDays         = 9;
        public const Int32 Text                   = 10;
        public const Int32 Delete                 = 11;
        public const Int32 Delafterdays           = 12;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public const Int32 TenantNo               = 4003;
        public const Int32 Rep                    = 19;
        public const Int32 RepGrp                 = 20;
        public const Int32 ExtCalendar            = 21;
        public const Int32 Status                 = 22;
        public const Int32 Private                = 23;
        public const Int32 EndDate                = 24;
        public const Int32 EndTime                = 25;
        public const Int32 ReminderDur            = 26;
        public const Int32 ReminderUnit           = 27;
        public const Int32 RepetitionStatNo       = 28;
        public const Int32 RepetitionNo           = 29;
        public const Int32 Subject                = 30;
        public const Int32 Todo                   = 31;
        public const Int32 TodoEscal              = 32;
        public const Int32 TodoUntilDate          = 33;
        public const Int32 TodoUntilTime          = 34;
        public const Int32 TodoReply              = 35;
        public const Int32 TodoInform             = 36;
        public const Int32 FreeK1                 = 37;
        public const Int32 FreeK2                 = 38;
        public const Int32 FreeK3                 = 39;
        public const Int32 FreeC1                 = 40;
        public const Int32 FreeC2                 = 41;
        public const Int32 FreeC3                 = 42;
        public const Int32 FreeDec1               = 43;
        public const Int32 FreeDec2               = 44;
        public const Int32 FreeDec3               = 45;
        public const Int32 FreeN1                 = 46;
        public const Int32 FreeN2                 = 47;
        public const Int32 FreeN3                 = 48;
        public const Int32 FreeD1                 = 49;
        public const Int32 FreeD2                 = 50;
        public const Int32 FreeD3                 = 51;
        public const Int32 FreeL1                 = 52;
        public const Int32 FreeL2                 = 53;
        public const Int32 FreeL3                 = 54;
        public const Int32 ApprovebyID            = 55;
        public const Int32 ApprovebyGrpID         = 56;
        public const Int32 Approveby              = 57;
        public const Int32 ApprovebyGrp           = 58;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
    }
}
