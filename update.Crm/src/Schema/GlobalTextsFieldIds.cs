namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("04")]
    public static class GlobalTextsFieldIds {
        /// <summary>
        ///  04.StatNo
        /// </summary>
        public const int StatNo = 0;
        /// <summary>
        ///  04.SeqNo
        /// </summary>
        public const int SeqNo = 1;
        /// <summary>
        ///  04.GlobalTextsStatNo
        /// </summary>
        public const int GlobalTextsStatNo = 2;
        /// <summary>
        ///  04.GlobalTextsSeqNo
        /// </summary>
        public const int GlobalTextsSeqNo = 3;
        /// <summary>
        ///  04.LanguageId
        /// </summary>
        public const int LanguageId = 4;
        /// <summary>
        ///  04.Language
        /// </summary>
        public const int Language = 5;
        /// <summary>
        ///  04.ParentStatNo
        /// </summary>
        public const int ParentStatNo = 6;
        /// <summary>
        ///  04.ParentSeqNo
        /// </summary>
        public const int ParentSeqNo = 7;
        /// <summary>
        ///  04.Text
        /// </summary>
        public const int Text = 8;
        /// <summary>
        ///  04.LongText
        /// </summary>
        public const int LongText = 9;
        /// <summary>
        ///  04.TenantNo
        /// </summary>
        public const int TenantNo = 4003;
        /// <summary>
        ///  04.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  04.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  04.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  04.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  04.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  04.Datamodel
        /// </summary>
        public const int Datamodel = 16;
        /// <summary>
        ///  04.Format
        /// </summary>
        public const int Format = 17;
        /// <summary>
        ///  04.FieldHelp
        /// </summary>
        public const int FieldHelp = 18;
        /// <summary>
        ///  04.Record
        /// </summary>
        public const int Record = 19;
        /// <summary>
        ///  04.TableId
        /// </summary>
        public const int TableId = 20;
        /// <summary>
        ///  04.FieldId
        /// </summary>
        public const int FieldId = 21;
        /// <summary>
        ///  04.TableName
        /// </summary>
        public const int TableName = 22;
        /// <summary>
        ///  04.FieldName
        /// </summary>
        public const int FieldName = 23;
        /// <summary>
        ///  04.FormatType
        /// </summary>
        public const int FormatType = 24;
        /// <summary>
        ///  04.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  04.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
