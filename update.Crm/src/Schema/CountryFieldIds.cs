namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("LA")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class CountryFieldIds
    {
        
        /// <summary>
        /// Ort
        /// </summary>
        public const int Country = 0;
        
        /// <summary>
        /// Schluessel
        /// </summary>
        public const int Code = 1;
        
        /// <summary>
        /// Ausland
        /// </summary>
        public const int ForeignCountry = 2;
        
        /// <summary>
        /// Vorwahl
        /// </summary>
        public const int TelPrefix = 3;
        
        /// <summary>
        /// Anreise
        /// </summary>
        public const int Fee = 4;
        
        /// <summary>
        /// Sprache
        /// </summary>
        public const int Lang = 5;
        
        /// <summary>
        /// Regionalcode
        /// </summary>
        public const int Label = 6;
        
        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepID = 7;
        
        /// <summary>
        /// AnzZiff
        /// </summary>
        public const int MatchLgth = 8;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int RepGrpID = 14;

        public const int Rep = 15;

        public const int RepGrp = 16;

        /// <summary>
        /// KalenderNr
        /// </summary>
        public const int Calendar = 17;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
