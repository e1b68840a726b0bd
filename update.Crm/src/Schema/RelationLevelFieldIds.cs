namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the RelationLevel dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("BL", Vertical=update.Lib.Contracts.VerticalType.Materialwirtschaft)]
    [FieldIds("B5", Vertical=update.Lib.Contracts.VerticalType.Immobilienwirtschaft)]
    [FieldIds("B5", Vertical=update.Lib.Contracts.VerticalType.Zeitarbeit)]
    public static class RelationLevelFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int Relationtype = 0;
        
        /// <summary>library.fieldname</summary>
        public const int Relation = 1;
        
        /// <summary>library.fieldname</summary>
        public const int Department = 2;
        
        /// <summary>library.fieldname</summary>
        public const int Level = 3;
        
        /// <summary>library.fieldname</summary>
        public const int RecipRelType = 4;
        
        /// <summary>library.fieldname</summary>
        public const int RecipRel = 5;
        
        /// <summary>library.fieldname</summary>
        public const int RecipRelBusArea = 6;
        
        /// <summary>library.fieldname</summary>
        public const int RecipRelLevel = 7;
        
        /// <summary>library.fieldname</summary>
        public const int TenantNo = 4003;
        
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
        public const int Hierarchy = 14;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
