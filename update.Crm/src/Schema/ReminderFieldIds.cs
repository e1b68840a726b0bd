namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the Reminder dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("ER")]
    public static class ReminderFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int RepGrpID = 0;
        
        /// <summary>library.fieldname</summary>
        public const int DueDate = 3;
        
        /// <summary>library.fieldname</summary>
        public const int DueTime = 4;
        
        /// <summary>library.fieldname</summary>
        public const int Subject = 5;
        
        /// <summary>library.fieldname</summary>
        public const int LinkType = 4006;
        
        /// <summary>library.fieldname</summary>
        public const int LinkStatNo = 4007;
        
        /// <summary>library.fieldname</summary>
        public const int LinkSeqNo = 4008;
        
        /// <summary>library.fieldname</summary>
        public const int LinkPosNo = 9;
        
        /// <summary>library.fieldname</summary>
        public const int TenantNo = 4003;
        
        /// <summary>library.fieldname</summary>
        public const int RepGrp = 11;
        
        /// <summary>library.fieldname</summary>
        public const int Link = 12;
        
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
