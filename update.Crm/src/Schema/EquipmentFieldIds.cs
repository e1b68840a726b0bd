namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("V6")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class EquipmentFieldIds
    {
        
        /// <summary>
        /// StaffelNu
        /// </summary>
        public const int StatNo = 0;
        
        /// <summary>
        /// SubStaffelNu
        /// </summary>
        public const int SeqNo = 1;
        
        /// <summary>
        /// AktionStatNu
        /// </summary>
        public const int CampaignStatNo = 2;
        
        /// <summary>
        /// AktionSubNu
        /// </summary>
        public const int CampaignSeqNo = 3;
        
        /// <summary>
        /// AktivStatNu
        /// </summary>
        public const int ActivityStatNo = 4;
        
        /// <summary>
        /// AktivSubNu
        /// </summary>
        public const int ActivitySeqNo = 5;
        
        /// <summary>
        /// Aktiv
        /// </summary>
        public const int Equipment = 6;
        
        /// <summary>
        /// Inhalt
        /// </summary>
        public const int Description = 7;
        
        /// <summary>
        /// Whrung
        /// </summary>
        public const int Currency = 4005;
        
        /// <summary>
        /// Kosten
        /// </summary>
        public const int Costs = 9;
        
        /// <summary>
        /// Zahl
        /// </summary>
        public const int Quantity = 10;
        
        /// <summary>
        /// Einheit
        /// </summary>
        public const int Unit = 11;

        public const int TenantNo = 4003;

        /// <summary>
        /// Aktion
        /// </summary>
        public const int Campaign = 13;

        /// <summary>
        /// Aktiv
        /// </summary>
        public const int Activity = 14;

        /// <summary>
        /// Original Order Costs2C</summary>
        public const int Costs2C = 15;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int Name = 21;

        public const int CostsForRoom = 22;

        public const int CostsForRoom2C = 23;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
