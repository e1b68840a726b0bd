namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the Requirements dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("BF", Vertical=update.Lib.Contracts.VerticalType.Materialwirtschaft)]
    [FieldIds("BF", Vertical=update.Lib.Contracts.VerticalType.Zeitarbeit)]
    public static class RequirementsFieldIds {
        
        /// <summary>library.fieldname</summary>
        public static int Product;
        
        /// <summary>library.fieldname</summary>
        public static int Date;
        
        /// <summary>library.fieldname</summary>
        public static int StatNo;
        
        /// <summary>library.fieldname</summary>
        public static int SeqNo;
        
        /// <summary>library.fieldname</summary>
        public static int VisitFrq;
        
        /// <summary>library.fieldname</summary>
        public static int VisitUnit;
        
        /// <summary>library.fieldname</summary>
        public static int Text;
        
        /// <summary>library.fieldname</summary>
        public static int FreeK1;
        
        /// <summary>library.fieldname</summary>
        public static int FreeK2;
        
        /// <summary>library.fieldname</summary>
        public static int FreeK3;
        
        /// <summary>library.fieldname</summary>
        public static int FreeC1;
        
        /// <summary>library.fieldname</summary>
        public static int FreeC2;
        
        /// <summary>library.fieldname</summary>
        public static int FreeC3;
        
        /// <summary>library.fieldname</summary>
        public static int FreeN1;
        
        /// <summary>library.fieldname</summary>
        public static int FreeN2;
        
        /// <summary>library.fieldname</summary>
        public static int FreeN3;
        
        /// <summary>library.fieldname</summary>
        public static int FreeD1;
        
        /// <summary>library.fieldname</summary>
        public static int FreeD2;
        
        /// <summary>library.fieldname</summary>
        public static int FreeD3;
        
        /// <summary>library.fieldname</summary>
        public static int FreeL1;
        
        /// <summary>library.fieldname</summary>
        public static int FreeL2;
        
        /// <summary>library.fieldname</summary>
        public static int FreeL3;
        
        /// <summary>library.fieldname</summary>
        public static int Person;
        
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
        public static int FreeDec1;
        
        /// <summary>library.fieldname</summary>
        public static int FreeDec2;
        
        /// <summary>library.fieldname</summary>
        public static int FreeDec3;
        
        /// <summary>library.fieldname</summary>
        public static int FreeP1;
        
        /// <summary>library.fieldname</summary>
        public static int FreeP2;
        
        /// <summary>library.fieldname</summary>
        public static int FreeP3;
        
        /// <summary>library.fieldname</summary>
        public static int CoGrp;
        
        /// <summary>library.fieldname</summary>
        public static int CoNo;
        
        /// <summary>library.fieldname</summary>
        public static int PeGrp;
        
        /// <summary>library.fieldname</summary>
        public static int PeNo;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
