namespace update.Crm.Schema
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Survey table.</content>
    /// <summary>
    /// Provides constants for field ids of the Survey table.
    /// </summary>
    [FieldIdsAttribute("U1")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class SurveyFieldIds
    {
        /// <summary> The id of field Questionnaire </summary>
        public const int Questionnaire = 0;

        /// <summary> The id of field Date </summary>
        public const int Date = 1;

        /// <summary> The id of field RepID </summary>
        public const int RepID = 2;

        /// <summary> The id of field Text </summary>
        public const int Text = 3;

        /// <summary> The id of field Text_ </summary>
        public const int Text_ = 4;

        /// <summary> The id of field ResultP </summary>
        public const int ResultP = 5;

        /// <summary> The id of field MaxPoints </summary>
        public const int MaxPoints = 6;

        /// <summary> The id of field PointsAttained </summary>
        public const int PointsAttained = 7;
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
        /// <summary> The id of field PeGrp </summary>
        public const int PeGrp = 13;

        /// <summary> The id of field PeNo </summary>
        public const int PeNo = 14;

        /// <summary> The id of field Person </summary>
        public const int Person = 15;

        /// <summary> The id of field CoGrp </summary>
        public const int CoGrp = 16;

        /// <summary> The id of field CoNo </summary>
        public const int CoNo = 17;

        /// <summary> The id of field RepGrpID </summary>
        public const int RepGrpID = 18;

        /// <summary> The id of field Rep </summary>
        public const int Rep = 19;

        /// <summary> The id of field RepGrp </summary>
        public const int RepGrp = 20;

        /// <summary> The id of field Finalized </summary>
        public const int Finalized = 21;

        /// <summary> Field Id 22. </summary>
        public const int StatNo = 22;

        /// <summary> Field Id 23. </summary>
        public const int SeqNo = 23;

        /// <summary> Field Id 24. </summary>
        public const int QuestionnaireStatNo = 24;

        /// <summary> Field Id 25. </summary>
        public const int QuestionnaireSeqNo = 25;
        /// <summary> The id of field LinkType </summary>
        public const int LinkType = 4006;

        /// <summary> The id of field LinkStatNo </summary>
        public const int LinkStatNo = 4007;

        /// <summary> The id of field LinkSeqNo </summary>
        public const int LinkSeqNo = 4008;

        /// <summary> The id of field Link </summary>
        public const int Link = 29;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;

        /// <summary> The id of field Type </summary>
        public const int Type = 31;

        /// <summary> The id of field Classification </summary>
        public const int Classification = 32;

        /// <summary> The id of field MaxPointsPotential </summary>
        public const int MaxPointsPotential = 33;

        /// <summary> The id of field MaxPointsCustomerFocus </summary>
        public const int MaxPointsCustomerFocus = 34;

        /// <summary> The id of field ResultPPotential </summary>
        public const int ResultPPotential = 35;

        /// <summary> The id of field ResultPCustomerFocus </summary>
        public const int ResultPCustomerFocus = 36;

        /// <summary> The id of field PointsAttainedPotential </summary>
        public const int PointsAttainedPotential = 37;

        /// <summary> The id of field PointsAttainedCustomerFocus </summary>
        public const int PointsAttainedCustomerFocus = 38;
        /// <summary> The id of field Company </summary>
        public const int Company = 39;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
