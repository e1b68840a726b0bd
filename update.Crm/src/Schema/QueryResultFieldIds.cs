namespace update.Crm.Schema {
    
    using System;
    
    
    /// <summary>
    ///   Contains field ids of the QueryResult dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("Q1")]
    public static class QueryResultFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 0;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int Queryname = 2;
        
        /// <summary>library.fieldname</summary>
        public const int UserID = 3;
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 4;
        
        /// <summary>library.fieldname</summary>
        public const int Private = 5;
        
        /// <summary>library.fieldname</summary>
        public const int Type = 6;
        
        /// <summary>library.fieldname</summary>
        public const int TenantNo = 4003;
        
        /// <summary>library.fieldname</summary>
        public const int Text = 8;
        
        /// <summary>library.fieldname</summary>
        public const int Querycategory = 9;
        
        /// <summary>library.fieldname</summary>
        public const int Querysubfilter = 10;
        
        /// <summary>library.fieldname</summary>
        public const int Result = 11;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK1 = 12;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK2 = 13;
        
        /// <summary>library.fieldname</summary>
        public const int FreeK3 = 14;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC1 = 15;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC2 = 16;
        
        /// <summary>library.fieldname</summary>
        public const int FreeC3 = 17;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD1 = 18;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD2 = 19;
        
        /// <summary>library.fieldname</summary>
        public const int FreeD3 = 20;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL1 = 21;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL2 = 22;
        
        /// <summary>library.fieldname</summary>
        public const int FreeL3 = 23;
        
        /// <summary>library.fieldname</summary>
        public const int User = 24;
        
        /// <summary>library.fieldname</summary>
        public const int Rep = 25;
        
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
