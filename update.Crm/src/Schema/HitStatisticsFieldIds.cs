namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("I8")]
    public static class HitStatisticsFieldIds {
        /// <summary>
        ///  I8.CoGrp
        /// </summary>
        public const int CoGrp = 0;
        /// <summary>
        ///  I8.CoNo
        /// </summary>
        public const int CoNo = 1;
        /// <summary>
        ///  I8.PeGrp
        /// </summary>
        public const int PeGrp = 2;
        /// <summary>
        ///  I8.PeNo
        /// </summary>
        public const int PeNo = 3;
        /// <summary>
        ///  I8.ProspectStatNo
        /// </summary>
        public const int ProspectStatNo = 4;
        /// <summary>
        ///  I8.ProspectSeqNo
        /// </summary>
        public const int ProspectSeqNo = 5;
        /// <summary>
        ///  I8.StatNo
        /// </summary>
        public const int StatNo = 6;
        /// <summary>
        ///  I8.SeqNo
        /// </summary>
        public const int SeqNo = 7;
        /// <summary>
        ///  I8.NoLogins
        /// </summary>
        public const int NoLogins = 10;
        /// <summary>
        ///  I8.LastLogin
        /// </summary>
        public const int LastLogin = 11;
        /// <summary>
        ///  I8.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  I8.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  I8.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  I8.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  I8.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  I8.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  I8.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
