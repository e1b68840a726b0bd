namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("FT")]
    public static class FormatFieldIds {
        /// <summary>
        ///  FT.StatNo
        /// </summary>
        public const int StatNo = 0;
        /// <summary>
        ///  FT.Type
        /// </summary>
        public const int Type = 1;
        /// <summary>
        ///  FT.User
        /// </summary>
        public const int User = 2;
        /// <summary>
        ///  FT.SeqNo
        /// </summary>
        public const int SeqNo = 3;
        /// <summary>
        ///  FT.Name
        /// </summary>
        public const int Name = 4;
        /// <summary>
        ///  FT.Lock
        /// </summary>
        public const int Lock = 5;
        /// <summary>
        ///  FT.Distribcode1
        /// </summary>
        public const int Distribcode1 = 6;
        /// <summary>
        ///  FT.Distribcode2
        /// </summary>
        public const int Distribcode2 = 7;
        /// <summary>
        ///  FT.UserRep
        /// </summary>
        public const int UserRep = 8;
        /// <summary>
        ///  FT.Private
        /// </summary>
        public const int Private = 9;
        /// <summary>
        ///  FT.Length
        /// </summary>
        public const int Length = 10;
        /// <summary>
        ///  FT.LanguageNo
        /// </summary>
        public const int LanguageNo = 11;
        /// <summary>
        ///  FT.Lang
        /// </summary>
        public const int Lang = 12;
        /// <summary>
        ///  FT.Compressed
        /// </summary>
        public const int Compressed = 13;
        /// <summary>
        ///  FT.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  FT.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  FT.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  FT.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  FT.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  FT.ChildStatNo
        /// </summary>
        public const int ChildStatNo = 19;
        /// <summary>
        ///  FT.ChildSeqNo
        /// </summary>
        public const int ChildSeqNo = 20;
        /// <summary>
        ///  FT.ParentStatNo
        /// </summary>
        public const int ParentStatNo = 21;
        /// <summary>
        ///  FT.ParentSeqNo
        /// </summary>
        public const int ParentSeqNo = 22;
        /// <summary>
        ///  FT.PackageVersion
        /// </summary>
        public const int PackageVersion = 23;
        /// <summary>
        ///  FT.PackageName
        /// </summary>
        public const int PackageName = 24;
        /// <summary>
        ///  FT.FormatFlag
        /// </summary>
        public const int FormatFlag = 25;
        /// <summary>
        ///  FT.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  FT.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
