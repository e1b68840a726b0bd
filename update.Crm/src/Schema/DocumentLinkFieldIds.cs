namespace update.Crm.Schema
{
    using update.Lib.Contracts;

    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("D3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class DocumentLinkFieldIds
    {
        /// <summary>
        /// StaffelNu
        /// </summary>
        public const int DocumentsStatNo = 0;

        /// <summary>
        /// VerkNu
        /// </summary>
        public const int DocumentsSeqNo = 1;

        /// <summary>
        /// StaffelNu
        /// </summary>
        public const int StatNo = 2;
        
        /// <summary>
        /// VerkNu
        /// </summary>
        public const int SeqNo = 3;

        public const int LinkType = 4006;

        public const int LinkStatNo = 4007;

        public const int LinkSeqNo = 4008;
        
        public const int TenantNo = 4003;
        
        /// <summary>
        /// Text
        /// </summary>
        public const int Text = 8;
        
        /// <summary>
        /// Verknpfung
        /// </summary>
        public const int Link = 9;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        /// <summary>
        /// Text enthlt Serienbrieffelder
        /// </summary>
        public const int ContainsMergeFields = 15;
        
        /// <summary>
        /// StaffelNu
        /// </summary>
        public const int ActivityStatNo = 16;
        
        /// <summary>
        /// VerkNu
        /// </summary>
        public const int ActivitySeqNo = 17;
        
        /// <summary>
        /// Aktiv
        /// </summary>
        public const int Activity = 18;
        
        /// <summary>
        /// GrpNu
        /// </summary>
        public const int CoGrp = 19;
        
        /// <summary>
        /// FirmaNu
        /// </summary>
        public const int CoNo = 20;
        
        /// <summary>
        /// KontaktNu
        /// </summary>
        public const int PeGrp = 21;
        
        /// <summary>
        /// AnsprNu
        /// </summary>
        public const int PeNo = 22;
        
        /// <summary>
        /// FirmaNu
        /// </summary>
        public const int Company = 23;
        
        /// <summary>
        /// AnsprNu
        /// </summary>
        public const int Person = 24;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
