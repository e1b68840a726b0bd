namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the QueryResultColumn dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("Q2")]
    public static class QueryResultColumnFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int QueryResultStatNo = 0;

        /// <summary>library.fieldname</summary>
        public const int QueryResultSeqNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 2;
        
        /// <summary>library.fieldname</summary>
        public const int ColumnGrp = 3;
        
        /// <summary>library.fieldname</summary>
        public const int FileCode = 4;
        
        /// <summary>library.fieldname</summary>
        public const int FieldNumber = 5;
        
        /// <summary>library.fieldname</summary>
        public const int New = 4010;
        
        /// <summary>library.fieldname</summary>
        public const int Upd = 4011;
        
        /// <summary>library.fieldname</summary>
        public const int DelCd = 4013;
        
        /// <summary>library.fieldname</summary>
        public const int Astnr = 4012;
        
        /// <summary>library.fieldname</summary>
        public const int CmCd = 4014;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
