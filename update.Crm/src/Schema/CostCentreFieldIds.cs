namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("B3", Vertical=VerticalType.Interfairs)]
    [FieldIdsAttribute("B3", Vertical=VerticalType.Services)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class CostCentreFieldIds
    {
        
        /// <summary>
        /// KontArt
        /// </summary>
        public const int ContactType = 0;
        
        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepID = 1;
        
        /// <summary>
        /// Einheit
        /// </summary>
        public const int Unit = 2;
        
        /// <summary>
        /// Kosten
        /// </summary>
        public const int CostUnitRate = 3;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int Currency = 4005;

        public static int RepGrpID;

        public static int Rep;

        public static int RepGrp;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
