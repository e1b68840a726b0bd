namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AI")]
    public static class ActivityRepFieldIds
    {
        public const Int32 ActivityStatNo         = 0;
        public const Int32 ActivitySeqNo          = 1;
        public const Int32 StatNo                 = 2;
        public const Int32 SeqNo                  = 3;
        public const Int32 RepID                  = 4;
        public const Int32 RepGrpID               = 5;
        public const Int32 ActStatus              = 6;
        public const Int32 InProcess              = 7;
        public const Int32 ActUserRole            = 8;
        public const Int32 Tel                    = 9;
        public const Int32 Email                  = 10;
        public const Int32 TargetGroup            = 11;
        public const Int32 FreeC1                 = 12;
        public const Int32 FreeC2                 = 13;
        public const Int32 FreeC3                 = 14;
        public const Int32 FreeN1                 = 15;
        public const Int32 FreeN2                 = 16;
        public const Int32 FreeN3                 = 17;
        public const Int32 FreeD1                 = 18;
        public const Int32 FreeD2                 = 19;
        public const Int32 FreeD3                 = 20;
        public const Int32 FreeL1                 = 21;
        public const Int32 FreeL2                 = 22;
        public const Int32 FreeL3                 = 23;
        public const Int32 FreeDec1               = 24;
        public const Int32 FreeDec2               = 25;
        public const Int32 FreeDec3               = 26;
        public const Int32 Rep                    = 27;
        public const Int32 RepGrp                 = 28;
        public const Int32 New                    = 4010;
        public const Int32 Upd                    = 4011;
        public const Int32 DelCd                  = 4013;
        public const Int32 Astnr                  = 4012;
        public const Int32 CmCd                   = 4014;
        public const Int32 NewTime                = 4015;
        public const Int32 UpdTime                = 4016;
    }
}
