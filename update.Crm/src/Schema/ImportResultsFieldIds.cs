namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("C5")]
    public static class ImportResultsFieldIds {
        /// <summary>
        ///  C5.ComNo
        /// </summary>
        public const int ComNo = 0;
        /// <summary>
        ///  C5.Date
        /// </summary>
        public const int Date = 1;
        /// <summary>
        ///  C5.Time
        /// </summary>
        public const int Time = 2;
        /// <summary>
        ///  C5.ComStatNo
        /// </summary>
        public const int ComStatNo = 3;
        /// <summary>
        ///  C5.InOut
        /// </summary>
        public const int InOut = 4;
        /// <summary>
        ///  C5.RowNo
        /// </summary>
        public const int RowNo = 5;
        /// <summary>
        ///  C5.Position
        /// </summary>
        public const int Position = 6;
        /// <summary>
        ///  C5.StatNo
        /// </summary>
        public const int StatNo = 7;
        /// <summary>
        ///  C5.SeqNo
        /// </summary>
        public const int SeqNo = 8;
        /// <summary>
        ///  C5.TableId
        /// </summary>
        public const int TableId = 9;
        /// <summary>
        ///  C5.Mode
        /// </summary>
        public const int Mode = 10;
        /// <summary>
        ///  C5.Error
        /// </summary>
        public const int Error = 11;
        /// <summary>
        ///  C5.Error2
        /// </summary>
        public const int Error2 = 12;
        /// <summary>
        ///  C5.ErrorText
        /// </summary>
        public const int ErrorText = 13;
        /// <summary>
        ///  C5.RecordID
        /// </summary>
        public const int RecordID = 14;
        /// <summary>
        ///  C5.TableName
        /// </summary>
        public const int TableName = 15;
        /// <summary>
        ///  C5.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  C5.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  C5.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  C5.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  C5.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  C5.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  C5.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
