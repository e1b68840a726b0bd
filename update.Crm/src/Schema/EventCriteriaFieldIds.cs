namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("I7")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class EventCriteriaFieldIds
    {
        
        /// <summary>
        /// VeranstStatNu
        /// </summary>
        public const int EventTableStatNo = 0;
        
        /// <summary>
        /// VeranstSubNu
        /// </summary>
        public const int EventTableSeqNo = 1;
        
        /// <summary>
        /// SubStaffelNu
        /// </summary>
        public const int SeqNo = 2;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        /// <summary>
        /// Kriteriumland
        /// </summary>
        public const int Country = 5;
        
        /// <summary>
        /// Kriteriumgebiet
        /// </summary>
        public const int Area = 6;
        
        /// <summary>
        /// Kriteriumbranche
        /// </summary>
        public const int Sector = 7;
        
        /// <summary>
        /// Kriteriumstatus
        /// </summary>
        public const int LeadStatus = 8;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
