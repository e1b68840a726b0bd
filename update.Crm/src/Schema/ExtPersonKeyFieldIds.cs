namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("XP")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class ExtPersonKeyFieldIds
    {
        
        /// <summary>
        /// GrpNu
        /// </summary>
        public const int CoGrp = 0;
        
        /// <summary>
        /// FirmaNu
        /// </summary>
        public const int CoNo = 1;
        
        /// <summary>
        /// KontaktNu
        /// </summary>
        public const int PeGrp = 2;
        
        /// <summary>
        /// AnsprNu
        /// </summary>
        public const int PeNo = 3;
        
        /// <summary>
        /// ExtSystem
        /// </summary>
        public const int ExtSystem = 4;
        
        /// <summary>
        /// ExtKey
        /// </summary>
        public const int ExtKey = 5;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
