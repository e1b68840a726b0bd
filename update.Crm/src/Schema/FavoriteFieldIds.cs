namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("FV")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class FavoriteFieldIds
    {
        
        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepID = 0;

        public const int LinkType = 4006;

        public const int LinkStatNo = 4007;

        public const int LinkSeqNo = 4008;

        /// <summary>
        /// PosNu
        /// </summary>
        public const int LinkItemNo = 4;
        
        /// <summary>
        /// Winfavorit
        /// </summary>
        public const int Win = 5;
        
        /// <summary>
        /// Webfavorit
        /// </summary>
        public const int Web = 6;
        
        /// <summary>
        /// Pdafavorit
        /// </summary>
        public const int Pda = 7;
        
        /// <summary>
        /// Mobilfavorit
        /// </summary>
        public const int Mobile = 8;
        
        /// <summary>
        /// Original Order Category</summary>
        public const int Category = 9;

        /// <summary>
        /// Original Order Rep</summary>
        public const int Rep = 10;

        /// <summary>
        /// Original Order Type</summary>
        public const int Type = 11;

        /// <summary>
        /// Original Order Favorite</summary>
        public const int Favorite = 12;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int Groupware = 18;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
