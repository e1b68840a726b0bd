namespace update.Crm.Schema {
    
    using System;
    
    
    /// <summary>
    ///   Contains field ids of the Questionnaire dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("F1")]
    public static class QuestionnaireFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int Questionnaire = 0;
        
        /// <summary>library.fieldname</summary>
        public const int Text = 1;
        
        /// <summary>library.fieldname</summary>
        public const int MaxPoints = 2;
        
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
        public const int TenantNo = 4003;
        
        /// <summary>library.fieldname</summary>
        public const int Questionsindividually = 9;
        
        /// <summary>library.fieldname</summary>
        public const int Sectionsindividually = 10;
        
        /// <summary>library.fieldname</summary>
        public const int AutoStart = 11;

        /// <summary>library.fieldname</summary>

        public const int StatNo = 12;
        
        /// <summary>library.fieldname</summary>

        public const int SeqNo = 13;

        /// <summary>library.fieldname</summary>
        public const int GlobalTextsStatNo = 14;

        /// <summary>library.fieldname</summary>
        public const int GlobalTextsSeqNo = 15;
        
        /// <summary>library.fieldname</summary>
        public const int Type = 16;
        
        /// <summary>library.fieldname</summary>
        public const int TableId = 17;
        
        /// <summary>library.fieldname</summary>
        public const int FieldId = 18;
        
        /// <summary>library.fieldname</summary>
        public const int TableName = 19;
        
        /// <summary>library.fieldname</summary>
        public const int FieldName = 20;
        
        /// <summary>library.fieldname</summary>

        public const int GlobalTextsStatNo2 = 21;
        
        /// <summary>library.fieldname</summary>

        public const int GlobalTextsSeqNo2 = 22;
        
        /// <summary>library.fieldname</summary>
        public const int DescriptionPotential = 23;
        
        /// <summary>library.fieldname</summary>

        public const int GlobalTextsStatNo3 = 24;
        
        /// <summary>library.fieldname</summary>

        public const int GlobalTextsSeqNo3 = 25;
        
        /// <summary>library.fieldname</summary>
        public const int DescriptionCustomerFocus = 26;
        
        /// <summary>library.fieldname</summary>

        public const int PortfolioConfigurationStatNo = 27;
        
        /// <summary>library.fieldname</summary>

        public const int PortfolioConfigurationSeqNo = 28;
        
        /// <summary>library.fieldname</summary>
        public const int PortfolioConfiguration = 29;
        
        /// <summary>library.fieldname</summary>
        public const int MaxPointsPotential = 30;
        
        /// <summary>library.fieldname</summary>
        public const int MaxPointsCustomerFocus = 31;
        
        /// <summary>library.fieldname</summary>
        public const int Portfolio = 32;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
