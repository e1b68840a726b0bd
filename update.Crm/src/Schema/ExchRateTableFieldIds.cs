namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("WK", Vertical=VerticalType.Interfairs)]
    [FieldIdsAttribute("WT", Vertical=VerticalType.Marketing)]
    [FieldIdsAttribute("WK", Vertical=VerticalType.Services)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class ExchRateTableFieldIds
    {

        public const int Currency = 4005;

        /// <summary>
        /// Aktion1
        /// </summary>
        public const int BaseCurrency1 = 1;

        /// <summary>
        /// Aktion2
        /// </summary>
        public const int BaseCurrency2 = 2;

        /// <summary>
        /// Umrechfaktor1
        /// </summary>
        public const int ConvFactor1 = 3;

        /// <summary>
        /// Umrechfaktor2
        /// </summary>
        public const int ConvFactor2 = 4;

        /// <summary>
        /// FFDatum
        /// </summary>
        public const int Date = 5;

        /// <summary>
        /// Original Order Text</summary>
        public const int Text = 6;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int FreeN1 = 12;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
