namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("C4")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class DistributedLogicFieldIds
    {
        
        /// <summary>
        /// StaffelNu
        /// </summary>
        public const int StatNo = 0;
        
        /// <summary>
        /// DateiCd
        /// </summary>
        public const int FileCode = 1;
        
        /// <summary>
        /// FeldNr
        /// </summary>
        public const int FieldNumber = 2;
        
        /// <summary>
        /// Bedingung
        /// </summary>
        public const int Condition = 3;
        
        /// <summary>
        /// StaffelBez
        /// </summary>
        public const int StatName = 4;
        
        /// <summary>
        /// DateiBez
        /// </summary>
        public const int FileName = 5;
        
        /// <summary>
        /// FeldBez
        /// </summary>
        public const int FieldName = 6;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        /// <summary>
        /// ODER_Bedingung
        /// </summary>
        public const int UseDisjunction = 12;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
