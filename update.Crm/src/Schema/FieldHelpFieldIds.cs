namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("FH")]
    public static class FieldHelpFieldIds {
        /// <summary>
        ///  FH.StatNo
        /// </summary>
        public const int StatNo = 0;
        /// <summary>
        ///  FH.SeqNo
        /// </summary>
        public const int SeqNo = 1;
        /// <summary>
        ///  FH.TableId
        /// </summary>
        public const int TableId = 2;
        /// <summary>
        ///  FH.FieldId
        /// </summary>
        public const int FieldId = 3;
        /// <summary>
        ///  FH.GlobalTextsStatNo
        /// </summary>
        public const int GlobalTextsStatNo = 4;
        /// <summary>
        ///  FH.GlobalTextsSeqNo
        /// </summary>
        public const int GlobalTextsSeqNo = 5;
        /// <summary>
        ///  FH.GlobalTextsStatNo2
        /// </summary>
        public const int GlobalTextsStatNo2 = 6;
        /// <summary>
        ///  FH.GlobalTextsSeqNo2
        /// </summary>
        public const int GlobalTextsSeqNo2 = 7;
        /// <summary>
        ///  FH.FieldHelpStatNo
        /// </summary>
        public const int FieldHelpStatNo = 8;
        /// <summary>
        ///  FH.FieldHelpSeqNo
        /// </summary>
        public const int FieldHelpSeqNo = 9;
        /// <summary>
        ///  FH.Comment
        /// </summary>
        public const int Comment = 10;
        /// <summary>
        ///  FH.NoUpdate
        /// </summary>
        public const int NoUpdate = 11;
        /// <summary>
        ///  FH.TableName
        /// </summary>
        public const int TableName = 12;
        /// <summary>
        ///  FH.FieldName
        /// </summary>
        public const int FieldName = 13;
        /// <summary>
        ///  FH.ShortText
        /// </summary>
        public const int ShortText = 14;
        /// <summary>
        ///  FH.LongText
        /// </summary>
        public const int LongText = 15;
        /// <summary>
        ///  FH.Reference
        /// </summary>
        public const int Reference = 16;
        /// <summary>
        ///  FH.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  FH.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  FH.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  FH.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  FH.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  FH.GlobalTextsStatNo3
        /// </summary>
        public const int GlobalTextsStatNo3 = 22;
        /// <summary>
        ///  FH.GlobalTextsSeqNo3
        /// </summary>
        public const int GlobalTextsSeqNo3 = 23;
        /// <summary>
        ///  FH.AdministratorInfo
        /// </summary>
        public const int AdministratorInfo = 24;
        /// <summary>
        ///  FH.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  FH.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
