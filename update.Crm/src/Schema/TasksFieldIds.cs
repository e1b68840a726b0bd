namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Tasks table.</content>
    /// <summary>
    /// Provides constants for field ids of the Tasks table.
    /// </summary>
    [FieldIdsAttribute("A1")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class TasksFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field Status </summary>
        public const int Status = 2;

        /// <summary> The id of field RepGrpID </summary>
        public const int RepGrpID = 3;

        /// <summary> The id of field RepID </summary>
        public const int RepID = 4;

        /// <summary> The id of field Priority </summary>
        public const int Priority = 5;

        /// <summary> The id of field Private </summary>
        public const int Private = 6;

        /// <summary> The id of field SingleJob </summary>
        public const int SingleJob = 7;

        /// <summary> The id of field DoneDate </summary>
        public const int DoneDate = 8;

        /// <summary> The id of field DoneTime </summary>
        public const int DoneTime = 9;

        /// <summary> The id of field OwnerID </summary>
        public const int OwnerID = 10;

        /// <summary> The id of field OwnerGrpID </summary>
        public const int OwnerGrpID = 11;

        /// <summary> The id of field TargetStation </summary>
        public const int TargetStation = 12;

        /// <summary> The id of field Appointment </summary>
        public const int Appointment = 13;

        /// <summary> The id of field DueDate </summary>
        public const int DueDate = 14;

        /// <summary> The id of field DueTime </summary>
        public const int DueTime = 15;

        /// <summary> The id of field Duration </summary>
        public const int Duration = 16;

        /// <summary> The id of field Unit </summary>
        public const int Unit = 17;

        /// <summary> The id of field Delete </summary>
        public const int Delete = 18;

        /// <summary> The id of field Delafterdays </summary>
        public const int Delafterdays = 19;

        /// <summary> The id of field Text </summary>
        public const int Text = 20;

        /// <summary> The id of field ProcessedByID </summary>
        public const int ProcessedByID = 21;
        /// <summary> The id of field New </summary>
        public const int New = 4010;

        /// <summary> The id of field Upd </summary>
        public const int Upd = 4011;

        /// <summary> The id of field DelCd </summary>
        public const int DelCd = 4013;

        /// <summary> The id of field Astnr </summary>
        public const int Astnr = 4012;

        /// <summary> The id of field CmCd </summary>
        public const int CmCd = 4014;

        /// <summary> The id of field CreatorStatus </summary>
        public const int CreatorStatus = 27;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;

        /// <summary> The id of field ProcessedByGrpID </summary>
        public const int ProcessedByGrpID = 29;

        /// <summary> The id of field Rep </summary>
        public const int Rep = 30;

        /// <summary> The id of field Owner </summary>
        public const int Owner = 31;

        /// <summary> The id of field ProcessedBy </summary>
        public const int ProcessedBy = 32;

        /// <summary> The id of field RepGrp </summary>
        public const int RepGrp = 33;

        /// <summary> The id of field OwnerGrp </summary>
        public const int OwnerGrp = 34;

        /// <summary> The id of field ProcessedByGrp </summary>
        public const int ProcessedByGrp = 35;

        /// <summary> The id of field ExtCalendar </summary>
        public const int ExtCalendar = 36;

        /// <summary> The id of field ParticipantID </summary>
        public const int ParticipantID = 37;

        /// <summary> The id of field StartDate </summary>
        public const int StartDate = 38;

        /// <summary> The id of field StartTime </summary>
        public const int StartTime = 39;

        /// <summary> The id of field EndDate </summary>
        public const int EndDate = 40;

        /// <summary> The id of field EndTime </summary>
        public const int EndTime = 41;

        /// <summary> The id of field ReminderDur </summary>
        public const int ReminderDur = 42;

        /// <summary> The id of field ReminderUnit </summary>
        public const int ReminderUnit = 43;

        /// <summary> The id of field RepetitionStatNo </summary>
        public const int RepetitionStatNo = 44;

        /// <summary> The id of field RepetitionSeqNo </summary>
        public const int RepetitionSeqNo = 45;

        /// <summary> The id of field Type </summary>
        public const int Type = 46;

        /// <summary> The id of field SubTask </summary>
        public const int SubTask = 47;

        /// <summary> The id of field ExecutionType </summary>
        public const int ExecutionType = 48;

        /// <summary> The id of field ExecutionFormat </summary>
        public const int ExecutionFormat = 49;

        /// <summary> The id of field ContactStatNo </summary>
        public const int ContactStatNo = 50;

        /// <summary> The id of field ContactSeqNo </summary>
        public const int ContactSeqNo = 51;
        /// <summary> The id of field LinkType </summary>
        public const int LinkType = 4006;

        /// <summary> The id of field LinkStatNo </summary>
        public const int LinkStatNo = 4007;

        /// <summary> The id of field LinkSeqNo </summary>
        public const int LinkSeqNo = 4008;

        /// <summary> The id of field LinkPosNo </summary>
        public const int LinkPosNo = 55;

        /// <summary> The id of field DoneP </summary>
        public const int DoneP = 56;
        /// <summary> The id of field Currency </summary>
        public const int Currency = 4005;

        /// <summary> The id of field Subject </summary>
        public const int Subject = 58;

        /// <summary> The id of field PreTaskStatNo </summary>
        public const int PreTaskStatNo = 59;

        /// <summary> The id of field PreTaskNo </summary>
        public const int PreTaskNo = 60;

        /// <summary> The id of field Document1 </summary>
        public const int Document1 = 61;

        /// <summary> The id of field Document2 </summary>
        public const int Document2 = 62;

        /// <summary> The id of field Todo </summary>
        public const int Todo = 63;

        /// <summary> The id of field TodoEscal </summary>
        public const int TodoEscal = 64;

        /// <summary> The id of field TodoUntilDate </summary>
        public const int TodoUntilDate = 65;

        /// <summary> The id of field TodoUntilTime </summary>
        public const int TodoUntilTime = 66;

        /// <summary> The id of field TodoReply </summary>
        public const int TodoReply = 67;

        /// <summary> The id of field TodoInform </summary>
        public const int TodoInform = 68;

        /// <summary> The id of field FreeK1 </summary>
        public const int FreeK1 = 69;

        /// <summary> The id of field FreeK2 </summary>
        public const int FreeK2 = 70;

        /// <summary> The id of field FreeK3 </summary>
        public const int FreeK3 = 71;

        /// <summary> The id of field FreeK4 </summary>
        public const int FreeK4 = 72;

        /// <summary> The id of field FreeK5 </summary>
        public const int FreeK5 = 73;

        /// <summary> The id of field FreeC1 </summary>
        public const int FreeC1 = 74;

        /// <summary> The id of field FreeC2 </summary>
        public const int FreeC2 = 75;

        /// <summary> The id of field FreeC3 </summary>
        public const int FreeC3 = 76;

        /// <summary> The id of field FreeC4 </summary>
        public const int FreeC4 = 77;

        /// <summary> The id of field FreeC5 </summary>
        public const int FreeC5 = 78;

        /// <summary> The id of field FreeDec1 </summary>
        public const int FreeDec1 = 79;

        /// <summary> The id of field FreeDec2 </summary>
        public const int FreeDec2 = 80;

        /// <summary> The id of field FreeDec3 </summary>
        public const int FreeDec3 = 81;

        /// <summary> The id of field FreeDec4 </summary>
        public const int FreeDec4 = 82;

        /// <summary> The id of field FreeDec5 </summary>
        public const int FreeDec5 = 83;

        /// <summary> The id of field FreeN1 </summary>
        public const int FreeN1 = 84;

        /// <summary> The id of field FreeN2 </summary>
        public const int FreeN2 = 85;

        /// <summary> The id of field FreeN3 </summary>
        public const int FreeN3 = 86;

        /// <summary> The id of field FreeN4 </summary>
        public const int FreeN4 = 87;

        /// <summary> The id of field FreeN5 </summary>
        public const int FreeN5 = 88;

        /// <summary> The id of field FreeP1 </summary>
        public const int FreeP1 = 89;

        /// <summary> The id of field FreeP2 </summary>
        public const int FreeP2 = 90;

        /// <summary> The id of field FreeP3 </summary>
        public const int FreeP3 = 91;

        /// <summary> The id of field FreeP4 </summary>
        public const int FreeP4 = 92;

        /// <summary> The id of field FreeP5 </summary>
        public const int FreeP5 = 93;

        /// <summary> The id of field FreeD1 </summary>
        public const int FreeD1 = 94;

        /// <summary> The id of field FreeD2 </summary>
        public const int FreeD2 = 95;

        /// <summary> The id of field FreeD3 </summary>
        public const int FreeD3 = 96;

        /// <summary> The id of field FreeD4 </summary>
        public const int FreeD4 = 97;

        /// <summary> The id of field FreeD5 </summary>
        public const int FreeD5 = 98;

        /// <summary> The id of field FreeL1 </summary>
        public const int FreeL1 = 99;

        /// <summary> The id of field FreeL2 </summary>
        public const int FreeL2 = 100;

        /// <summary> The id of field FreeL3 </summary>
        public const int FreeL3 = 101;

        /// <summary> The id of field FreeL4 </summary>
        public const int FreeL4 = 102;

        /// <summary> The id of field FreeL5 </summary>
        public const int FreeL5 = 103;

        /// <summary> The id of field A12VFreeB1 </summary>
        public const int A12VFreeB1 = 109;

        /// <summary> The id of field A12VFreeB2 </summary>
        public const int A12VFreeB2 = 110;

        /// <summary> The id of field A12VFreeB3 </summary>
        public const int A12VFreeB3 = 111;

        /// <summary> The id of field A12VFreeB4 </summary>
        public const int A12VFreeB4 = 112;

        /// <summary> The id of field A12VFreeB5 </summary>
        public const int A12VFreeB5 = 113;

        /// <summary> The id of field Participants </summary>
        public const int Participants = 114;

        /// <summary> The id of field Link </summary>
        public const int Link = 115;

        /// <summary> The id of field Contact </summary>
        public const int Contact = 116;

        /// <summary> The id of field PreTask </summary>
        public const int PreTask = 117;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
