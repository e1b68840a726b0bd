namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("H0")]
    public static class HistoryFieldIds {
        /// <summary>
        ///  H0.StatNo
        /// </summary>
        public const int StatNo = 0;
        /// <summary>
        ///  H0.SeqNo
        /// </summary>
        public const int SeqNo = 1;
        /// <summary>
        ///  H0.LinkType
        /// </summary>
        public const int LinkType = 4006;
        /// <summary>
        ///  H0.LinkStatNo
        /// </summary>
        public const int LinkStatNo = 4007;
        /// <summary>
        ///  H0.LinkSeqNo
        /// </summary>
        public const int LinkSeqNo = 4008;
        /// <summary>
        ///  H0.CreateDate
        /// </summary>
        public const int CreateDate = 5;
        /// <summary>
        ///  H0.UpdateDate
        /// </summary>
        public const int UpdateDate = 6;
        /// <summary>
        ///  H0.DeleteDate
        /// </summary>
        public const int DeleteDate = 7;
        /// <summary>
        ///  H0.Count
        /// </summary>
        public const int Count = 8;
        /// <summary>
        ///  H0.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  H0.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  H0.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  H0.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  H0.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  H0.Index
        /// </summary>
        public const int Index = 14;
        /// <summary>
        ///  H0.ModificationStatNo
        /// </summary>
        public const int ModificationStatNo = 15;
        /// <summary>
        ///  H0.ModificationDate
        /// </summary>
        public const int ModificationDate = 16;
        /// <summary>
        ///  H0.ModificationTime
        /// </summary>
        public const int ModificationTime = 17;
        /// <summary>
        ///  H0.RepID
        /// </summary>
        public const int RepID = 18;
        /// <summary>
        ///  H0.Rep
        /// </summary>
        public const int Rep = 19;
        /// <summary>
        ///  H0.WinUserName
        /// </summary>
        public const int WinUserName = 20;
        /// <summary>
        ///  H0.ComputerName
        /// </summary>
        public const int ComputerName = 21;
        /// <summary>
        ///  H0.Version
        /// </summary>
        public const int Version = 22;
        /// <summary>
        ///  H0.Module
        /// </summary>
        public const int Module = 23;
        /// <summary>
        ///  H0.FieldId
        /// </summary>
        public const int FieldId = 24;
        /// <summary>
        ///  H0.FieldName
        /// </summary>
        public const int FieldName = 25;
        /// <summary>
        ///  H0.OldValue
        /// </summary>
        public const int OldValue = 26;
        /// <summary>
        ///  H0.NewValue
        /// </summary>
        public const int NewValue = 27;
        /// <summary>
        ///  H0.Timezone
        /// </summary>
        public const int Timezone = 28;
        /// <summary>
        ///  H0.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  H0.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
