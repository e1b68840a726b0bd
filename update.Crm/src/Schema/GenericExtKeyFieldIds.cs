namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("XG")]
    public static class GenericExtKeyFieldIds {
        /// <summary>
        ///  XG.LinkType
        /// </summary>
        public const int LinkType = 4006;
        /// <summary>
        ///  XG.LinkStatNo
        /// </summary>
        public const int LinkStatNo = 4007;
        /// <summary>
        ///  XG.LinkSeqNo
        /// </summary>
        public const int LinkSeqNo = 4008;
        /// <summary>
        ///  XG.ExtSystem
        /// </summary>
        public const int ExtSystem = 3;
        /// <summary>
        ///  XG.ExtKey
        /// </summary>
        public const int ExtKey = 4;
        /// <summary>
        ///  XG.Link
        /// </summary>
        public const int Link = 5;
        /// <summary>
        ///  XG.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  XG.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  XG.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  XG.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  XG.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  XG.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  XG.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
