namespace update.Crm.Schema {
    /// <summary>
    ///   Contains field ids of the ProspectMessage dictionary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [FieldIds("I4")]
    public static class ProspectMessageFieldIds {
        
        /// <summary>library.fieldname</summary>
        public const int CoGrp = 0;
        
        /// <summary>library.fieldname</summary>
        public const int CoNo = 1;
        
        /// <summary>library.fieldname</summary>
        public const int PeGrp = 2;
        
        /// <summary>library.fieldname</summary>
        public const int PeNo = 3;
        
        /// <summary>library.fieldname</summary>
        public const int ProspectStatNo = 4;
        
        /// <summary>library.fieldname</summary>
        public const int ProspectSeqNo = 5;
        
        /// <summary>library.fieldname</summary>
        public const int StatNo = 6;
        
        /// <summary>library.fieldname</summary>
        public const int SeqNo = 7;
        
        /// <summary>library.fieldname</summary>
        public const int fromDay = 8;
        
        /// <summary>library.fieldname</summary>
        public const int tillDay = 9;
        
        /// <summary>library.fieldname</summary>
        public const int fromTime = 10;
        
        /// <summary>library.fieldname</summary>
        public const int tillTime = 11;
        
        /// <summary>library.fieldname</summary>
        public const int Document = 12;
        
        /// <summary>library.fieldname</summary>
        public const int DocType = 13;
        
        /// <summary>library.fieldname</summary>
        public const int DocNo1 = 14;
        
        /// <summary>library.fieldname</summary>
        public const int DocNo2 = 15;
        
        /// <summary>library.fieldname</summary>
        public const int PersMessage = 16;
        
        /// <summary>library.fieldname</summary>
        public const int recentDate = 17;
        
        /// <summary>library.fieldname</summary>
        public const int recentTime = 18;
        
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
        public const int Subject = 24;
        
        /// <summary>library.fieldname</summary>
        public const int RepID = 25;
        
        /// <summary>library.fieldname</summary>
        public const int ProspectCommentStatNo = 26;
        
        /// <summary>library.fieldname</summary>
        public const int ProspectCommentSeqNo = 27;
        
        /// <summary>library.fieldname</summary>
        public const int RepGrpID = 28;
        
        /// <summary>library.fieldname</summary>
        public const int Rep = 29;
        
        /// <summary>library.fieldname</summary>
        public const int RepGrp = 30;
        
        /// <summary>library.fieldname</summary>
        public const int NewTime = 4015;
        
        /// <summary>library.fieldname</summary>
        public const int UpdTime = 4016;
    }
}
