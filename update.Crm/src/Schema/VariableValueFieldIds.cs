namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the VariableValue table.</content>
    /// <summary>
    /// Provides constants for field ids of the VariableValue table.
    /// </summary>
    [FieldIdsAttribute("Z6")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class VariableValueFieldIds
    {
        /// <summary> The id of field StatNo </summary>
        public const int StatNo = 0;

        /// <summary> The id of field SeqNo </summary>
        public const int SeqNo = 1;

        /// <summary> The id of field VariableStatNo </summary>
        public const int VariableStatNo = 2;

        /// <summary> The id of field VariableSeqNo </summary>
        public const int VariableSeqNo = 3;

        /// <summary> The id of field Default </summary>
        public const int Default = 4;
        /// <summary> The id of field TenantNo </summary>
        public const int TenantNo = 4003;

        /// <summary> The id of field F_StatNo </summary>
        public const int F_StatNo = 6;

        /// <summary> The id of field F_RepGrpID </summary>
        public const int F_RepGrpID = 7;

        /// <summary> The id of field F_RepID </summary>
        public const int F_RepID = 8;

        /// <summary> The id of field F_RoleStatNo </summary>
        public const int F_RoleStatNo = 9;

        /// <summary> The id of field F_RoleSeqNo </summary>
        public const int F_RoleSeqNo = 10;

        /// <summary> The id of field F_Country </summary>
        public const int F_Country = 11;

        /// <summary> The id of field F_LangNo </summary>
        public const int F_LangNo = 12;

        /// <summary> The id of field V_Text </summary>
        public const int V_Text = 13;

        /// <summary> The id of field V_Int </summary>
        public const int V_Int = 14;

        /// <summary> The id of field V_PCode </summary>
        public const int V_PCode = 15;

        /// <summary> The id of field V_PPCode </summary>
        public const int V_PPCode = 16;

        /// <summary> The id of field V_RepID </summary>
        public const int V_RepID = 17;

        /// <summary> The id of field V_Date </summary>
        public const int V_Date = 18;

        /// <summary> The id of field V_Time </summary>
        public const int V_Time = 19;

        /// <summary> The id of field V_Float </summary>
        public const int V_Float = 20;

        /// <summary> The id of field V_Bool </summary>
        public const int V_Bool = 21;
        /// <summary> The id of field Currency </summary>
        public const int Currency = 4005;
        /// <summary> The id of field LinkType </summary>
        public const int LinkType = 4006;

        /// <summary> The id of field LinkStatNo </summary>
        public const int LinkStatNo = 4007;

        /// <summary> The id of field LinkSeqNo </summary>
        public const int LinkSeqNo = 4008;

        /// <summary> The id of field F_TenantName </summary>
        public const int F_TenantName = 26;

        /// <summary> The id of field F_Station </summary>
        public const int F_Station = 27;

        /// <summary> The id of field F_RepGrp </summary>
        public const int F_RepGrp = 28;

        /// <summary> The id of field F_Rep </summary>
        public const int F_Rep = 29;

        /// <summary> The id of field F_Role </summary>
        public const int F_Role = 30;

        /// <summary> The id of field F_Language </summary>
        public const int F_Language = 31;

        /// <summary> The id of field V_Catalog </summary>
        public const int V_Catalog = 32;

        /// <summary> The id of field V_ParentCatalog </summary>
        public const int V_ParentCatalog = 33;

        /// <summary> The id of field V_Rep </summary>
        public const int V_Rep = 34;

        /// <summary> The id of field Link </summary>
        public const int Link = 35;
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
        /// <summary> The id of field CatalogNo </summary>
        public const int CatalogNo = 41;

        /// <summary> The id of field ParentCatalogNo </summary>
        public const int ParentCatalogNo = 42;

        /// <summary> The id of field FixedCatalogNo </summary>
        public const int FixedCatalogNo = 43;

        /// <summary> The id of field TableId </summary>
        public const int TableId = 44;

        /// <summary> The id of field TableName </summary>
        public const int TableName = 45;

        /// <summary> The id of field TableCondition </summary>
        public const int TableCondition = 46;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
