namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the RepRole dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("R3")]
    public static class RepRoleFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 0;
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 2;
        
        /// <summary>library.fieldname</summary>
        public const int Active = 3;
        
        /// <summary>library.fieldname</summary>
        public const int Default = 4;
        
        /// <summary>library.fieldname</summary>
        public const int Rep = 5;
        
        /// <summary>library.fieldname</summary>
        public const int LoginRole = 6;
        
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
        public const int ReadOnly = 12;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL1 = 13;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL2 = 14;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL3 = 15;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec1 = 16;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec2 = 17;
        
        /// <summary>library.fieldname</summary>
        public const int FreeDec3 = 18;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
