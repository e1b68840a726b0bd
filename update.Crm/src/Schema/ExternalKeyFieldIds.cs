namespace update.Crm.Schema
{
    using update.Lib.Contracts;
    
    
    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("XK")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public static class ExternalKeyFieldIds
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

        public const int LinkType = 4006;

        public const int LinkStatNo = 4007;

        public const int LinkSeqNo = 4008;

        /// <summary>
        /// SchluPosNu
        /// </summary>
        public const int LinkPosNo = 7;
        
        /// <summary>
        /// StaffelNu
        /// </summary>
        public const int StatNo = 8;
        
        /// <summary>
        /// SchluSubNu
        /// </summary>
        public const int SeqNo = 9;
        
        /// <summary>
        /// PriQuelle
        /// </summary>
        public const int SourceSystem = 10;
        
        /// <summary>
        /// ExtTabArt
        /// </summary>
        public const int SourceType = 11;
        
        /// <summary>
        /// ExtNu
        /// </summary>
        public const int SourceKey = 12;
        
        /// <summary>
        /// ExtBentz
        /// </summary>
        public const int SourceUserId = 13;
        
        /// <summary>
        /// ExtNuL
        /// </summary>
        public const int SourceKeylong = 14;
        
        /// <summary>
        /// ExtBentzL
        /// </summary>
        public const int SourceUserIdlong = 15;
        
        /// <summary>
        /// SekZiel
        /// </summary>
        public const int TargetSystem = 16;
        
        /// <summary>
        /// ZielTabArt
        /// </summary>
        public const int TargetType = 17;
        
        /// <summary>
        /// ZielNu
        /// </summary>
        public const int TargetKey = 18;
        
        /// <summary>
        /// MitarbNu
        /// </summary>
        public const int RepID = 19;
        
        /// <summary>
        /// MitarbGrp
        /// </summary>
        public const int RepGrpID = 20;
        
        /// <summary>
        /// LetzSyncDat
        /// </summary>
        public const int LastSyncDate = 21;
        
        /// <summary>
        /// LetzSyncZt
        /// </summary>
        public const int LastSyncTime = 22;
        
        /// <summary>
        /// ZustSyncStp
        /// </summary>
        public const int MatchupStatus = 23;
        
        /// <summary>
        /// ParZustDat
        /// </summary>
        public const int MatchupDate = 24;
        
        /// <summary>
        /// ParZustZt
        /// </summary>
        public const int MatchupTime = 25;
        
        /// <summary>
        /// ZustSyncArt
        /// </summary>
        public const int MatchupMode = 26;

        /// <summary>
        /// Original Order Flags</summary>
        public const int Flags = 27;

        /// <summary>
        /// Original Order Text</summary>
        public const int Text = 28;

        public const int TableName = 29;

        public const int Company = 30;

        public const int Person = 31;

        public const int Rep = 32;

        public const int RepGrp = 33;

        public const int New = 4010;

        public const int Upd = 4011;

        public const int DelCd = 4013;

        public const int Astnr = 4012;

        public const int CmCd = 4014;

        public const int NewTime = 4015;

        public const int UpdTime = 4016;
    }
}
