namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the Questions dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("F2")]
    public static class QuestionsFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int Questionnaire = 0;
        
        /// <summary>library.fieldname</summary>
        public const int QuestNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int Question = 2;
        
        /// <summary>library.fieldname</summary>
        public const int MultipleAnsw = 3;
        
        /// <summary>library.fieldname</summary>
        public const int EditAnswer = 4;
        
        /// <summary>library.fieldname</summary>
        public const int TableId = 5;
        
        /// <summary>library.fieldname</summary>
        public const int FieldId = 6;
        
        /// <summary>library.fieldname</summary>
        public const int Weighting = 7;
        
        /// <summary>library.fieldname</summary>
        public const int MaxPoints = 8;
        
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
        public const int SerialQuestion = 14;
        
        /// <summary>library.fieldname</summary>
        public const int Newsection = 15;
        
        /// <summary>library.fieldname</summary>
        public const int Checkbox = 16;
        
        /// <summary>library.fieldname</summary>
        public const int MandatoryAnswer = 17;
        
        /// <summary>library.fieldname</summary>
        public const int Comment = 18;
        
        /// <summary>library.fieldname</summary>
        public const int Additionalinfo = 19;
        
        /// <summary>library.fieldname</summary>
        public const int Defaultanswer = 20;
        
        /// <summary>library.fieldname</summary>
        public const int Readanswer = 21;
        
        /// <summary>library.fieldname</summary>
        public const int Saveanswer = 22;
        
        /// <summary>library.fieldname</summary>
        public const int Donotdisplay = 23;
        
        /// <summary>library.fieldname</summary>
        public const int New2 = 24;
        
        /// <summary>library.fieldname</summary>
        public const int Addnewseparately = 25;
        
        /// <summary>library.fieldname</summary>
        public const int Defaultvalues = 26;
        
        /// <summary>library.fieldname</summary>
        public const int Trigger = 27;
        
        /// <summary>library.fieldname</summary>
        public const int QuestionnaireStatNo = 28;
        
        /// <summary>library.fieldname</summary>
        public const int QuestionnaireSeqNo = 29;
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 30;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 31;
        
        /// <summary>library.fieldname</summary>
        public const int GlobalTextsStatNo = 32;
        
        /// <summary>library.fieldname</summary>
        public const int GlobalTextsSeqNo = 33;
        
        /// <summary>library.fieldname</summary>
        public const int QuestionsStatNo = 34;
        
        /// <summary>library.fieldname</summary>
        public const int QuestionsSeqNo = 35;
        
        /// <summary>library.fieldname</summary>
        public const int GlobalTextsStatNo2 = 36;
        
        /// <summary>library.fieldname</summary>
        public const int GlobalTextsSeqNo2 = 37;
        
        /// <summary>library.fieldname</summary>

        public const int AnswerStatNo = 38;

        /// <summary>library.fieldname</summary>

        public const int AnswerSeqNo = 39;
        
        /// <summary>library.fieldname</summary>
        public const int TableName = 40;
        
        /// <summary>library.fieldname</summary>
        public const int FieldName = 41;
        
        /// <summary>library.fieldname</summary>
        public const int PortfolioAxis = 42;
        
        /// <summary>library.fieldname</summary>
        public const int LastQuestion = 43;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
