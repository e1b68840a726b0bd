namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Usertracking table.</content>
    /// <summary>
    /// Provides constants for field ids of the Usertracking table.
    /// </summary>
    [FieldIdsAttribute("T1")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class UsertrackingFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field Username </summary>
        public const int Username = 1;

        /// <summary> The id of field Module </summary>
        public const int Module = 2;

        /// <summary> The id of field Dateoffirstlogin </summary>
        public const int Dateoffirstlogin = 3;

        /// <summary> The id of field Timeoffirstlogin </summary>
        public const int Timeoffirstlogin = 4;

        /// <summary> The id of field Dateoflastlogin </summary>
        public const int Dateoflastlogin = 5;

        /// <summary> The id of field Timeoflastlogin </summary>
        public const int Timeoflastlogin = 6;

        /// <summary> The id of field Totaldurationofloginmsec </summary>
        public const int Totaldurationofloginmsec = 7;

        /// <summary> The id of field Durationoflastloginmsec </summary>
        public const int Durationoflastloginmsec = 8;

        /// <summary> The id of field Nologons </summary>
        public const int Nologons = 9;

        /// <summary> The id of field Nologouts </summary>
        public const int Nologouts = 10;

        /// <summary> The id of field Useractive </summary>
        public const int Useractive = 11;

        /// <summary> The id of field Timetrackerstartmsec </summary>
        public const int Timetrackerstartmsec = 12;

        /// <summary> The id of field Datetrackerstart </summary>
        public const int Datetrackerstart = 13;

        /// <summary> The id of field Lastactionmsec </summary>
        public const int Lastactionmsec = 14;

        /// <summary> The id of field Nokeyboardhits </summary>
        public const int Nokeyboardhits = 15;

        /// <summary> The id of field Nomouseclicks </summary>
        public const int Nomouseclicks = 16;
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

        /// <summary> The id of field Totaldurationoflogin </summary>
        public const int Totaldurationoflogin = 22;

        /// <summary> The id of field Durationoflastlogin </summary>
        public const int Durationoflastlogin = 23;

        /// <summary> The id of field Timetrackerstart </summary>
        public const int Timetrackerstart = 24;

        /// <summary> The id of field Lastaction </summary>
        public const int Lastaction = 25;

        /// <summary> The id of field LanguageNooflastlogin </summary>
        public const int LanguageNooflastlogin = 26;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
