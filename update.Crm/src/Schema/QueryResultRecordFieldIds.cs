namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the QueryResultRecord dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("Q4")]
    public static class QueryResultRecordFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int QueryResultStatNo = 0;

        /// <summary>library.fieldname</summary>
        public const int QueryResultSeqNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int QueryResultRowSeqNo = 2;
        
        /// <summary>library.fieldname</summary>
        public const int ColumnGrp = 3;
        
        /// <summary>library.fieldname</summary>
        public const int RecordID = 4;
    }
}
