namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("05")]
    public static class HierarchyChangeFieldIds {
        /// <summary>
        ///  05.StatNo
        /// </summary>
        public const int StatNo = 0;
        /// <summary>
        ///  05.SeqNo
        /// </summary>
        public const int SeqNo = 1;
        /// <summary>
        ///  05.RepID
        /// </summary>
        public const int RepID = 2;
        /// <summary>
        ///  05.Rep
        /// </summary>
        public const int Rep = 3;
        /// <summary>
        ///  05.OldSuperiorID
        /// </summary>
        public const int OldSuperiorID = 4;
        /// <summary>
        ///  05.OldSuperior
        /// </summary>
        public const int OldSuperior = 5;
        /// <summary>
        ///  05.SuperiorID
        /// </summary>
        public const int SuperiorID = 6;
        /// <summary>
        ///  05.Superior
        /// </summary>
        public const int Superior = 7;
        /// <summary>
        ///  05.OldHierarchyCode
        /// </summary>
        public const int OldHierarchyCode = 8;
        /// <summary>
        ///  05.HierarchyCode
        /// </summary>
        public const int HierarchyCode = 9;
        /// <summary>
        ///  05.DueDate
        /// </summary>
        public const int DueDate = 10;
        /// <summary>
        ///  05.DueTime
        /// </summary>
        public const int DueTime = 11;
        /// <summary>
        ///  05.ProcessedByStatNo
        /// </summary>
        public const int ProcessedByStatNo = 12;
        /// <summary>
        ///  05.ProcessedByRepID
        /// </summary>
        public const int ProcessedByRepID = 13;
        /// <summary>
        ///  05.ProcessedByStation
        /// </summary>
        public const int ProcessedByStation = 14;
        /// <summary>
        ///  05.ProcessedByRep
        /// </summary>
        public const int ProcessedByRep = 15;
        /// <summary>
        ///  05.CompletionDate
        /// </summary>
        public const int CompletionDate = 16;
        /// <summary>
        ///  05.CompletionTime
        /// </summary>
        public const int CompletionTime = 17;
        /// <summary>
        ///  05.InProgress
        /// </summary>
        public const int InProgress = 18;
        /// <summary>
        ///  05.ErrorCode
        /// </summary>
        public const int ErrorCode = 19;
        /// <summary>
        ///  05.TenantNo
        /// </summary>
        public const int TenantNo = 4003;
        /// <summary>
        ///  05.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  05.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  05.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  05.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  05.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  05.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  05.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
