namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the RepReference dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("10")]
    public static class RepReferenceFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int LinkType = 4006;
        
        /// <summary>library.fieldname</summary>
        public const int LinkStatNo = 4007;
        
        /// <summary>library.fieldname</summary>
        public const int LinkSeqNo = 4008;
        
        /// <summary>library.fieldname</summary>
        public const int FieldNumber = 3;
        
        /// <summary>library.fieldname</summary>
        public const int RowNumber = 4;
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 5;
        
        /// <summary>library.fieldname</summary>
        public const int RepGrpID = 6;
        
        /// <summary>library.fieldname</summary>
        public const int PartType = 7;
        
        /// <summary>library.fieldname</summary>
        public const int CoGrp = 8;
        
        /// <summary>library.fieldname</summary>
        public const int CoNo = 9;
        
        /// <summary>library.fieldname</summary>
        public const int PeGrp = 10;
        
        /// <summary>library.fieldname</summary>
        public const int PeNo = 11;
        
        /// <summary>library.fieldname</summary>
        public const int Rep = 12;
        
        /// <summary>library.fieldname</summary>
        public const int RepGrp = 13;
    }
}
