namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the RepAddTenant dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("M3")]
    public static class RepAddTenantFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 0;
        
        /// <summary>library.fieldname</summary>
        public const int AddTenantNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int Rep = 2;
        
        /// <summary>library.fieldname</summary>
        public const int AddTenantName = 3;
        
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
