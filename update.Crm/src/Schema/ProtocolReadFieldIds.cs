namespace update.Crm.Schema {
    
    using System;
    
    
    /// <summary>
    ///   Contains field ids of the ProtocolRead dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("T5")]
    public static class ProtocolReadFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 0;
        
        /// <summary>library.fieldname</summary>
        public const int Username = 1;
        
        /// <summary>library.fieldname</summary>
        public const int Date = 2;
        
        /// <summary>library.fieldname</summary>
        public const int Timemsec = 3;
        
        /// <summary>library.fieldname</summary>
        public const int Module = 4;
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 5;
        
        /// <summary>library.fieldname</summary>
        public const int Endtime = 6;
        
        /// <summary>library.fieldname</summary>
        public const int Version = 7;
        
        /// <summary>library.fieldname</summary>
        public const int TenantNo = 4003;
        
        /// <summary>library.fieldname</summary>
        public const int NoRecords = 9;
        
        /// <summary>library.fieldname</summary>
        public const int Length = 10;
        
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
        public const int Time = 16;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
