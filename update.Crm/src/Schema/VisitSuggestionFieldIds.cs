namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the VisitSuggestion table.</content>
    /// <summary>
    /// Provides constants for field ids of the VisitSuggestion table.
    /// </summary>
    [FieldIdsAttribute("SV")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class VisitSuggestionFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field CoGrp </summary>
        public const int CoGrp = 2;

        /// <summary> The id of field CoNo </summary>
        public const int CoNo = 3;

        /// <summary> The id of field PeGrp </summary>
        public const int PeGrp = 4;

        /// <summary> The id of field PeNo </summary>
        public const int PeNo = 5;

        /// <summary> The id of field IsPartOfRoute </summary>
        public const int IsPartOfRoute = 6;

        /// <summary> The id of field Distance </summary>
        public const int Distance = 7;

        /// <summary> The id of field JourneyTime </summary>
        public const int JourneyTime = 8;

        /// <summary> The id of field JourneyTimeUnit </summary>
        public const int JourneyTimeUnit = 9;

        /// <summary> The id of field Latitude </summary>
        public const int Latitude = 10;

        /// <summary> The id of field Longitude </summary>
        public const int Longitude = 11;

        /// <summary> The id of field IsOrigin </summary>
        public const int IsOrigin = 12;

        /// <summary> The id of field RepID </summary>
        public const int RepID = 13;

        /// <summary> The id of field RepGrpID </summary>
        public const int RepGrpID = 14;

        /// <summary> The id of field StartDate </summary>
        public const int StartDate = 15;

        /// <summary> The id of field StartTime </summary>
        public const int StartTime = 16;

        /// <summary> The id of field EndDate </summary>
        public const int EndDate = 17;

        /// <summary> The id of field EndTime </summary>
        public const int EndTime = 18;

        /// <summary> The id of field Subject </summary>
        public const int Subject = 19;

        /// <summary> The id of field ContactStatNo </summary>
        public const int ContactStatNo = 20;

        /// <summary> The id of field ContactSeqNo </summary>
        public const int ContactSeqNo = 21;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;

        /// <summary> The id of field Company </summary>
        public const int Company = 23;

        /// <summary> The id of field Person </summary>
        public const int Person = 24;

        /// <summary> The id of field Contact </summary>
        public const int Contact = 25;

        /// <summary> The id of field Rep </summary>
        public const int Rep = 26;

        /// <summary> The id of field RepGrp </summary>
        public const int RepGrp = 27;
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

        /// <summary> The id of field Generated </summary>
        public const int Generated = 33;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
