namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("GZ")]
    public static class GroupAllocationFieldIds {
        /// <summary>
        ///  GZ.RepGrpID
        /// </summary>
        public const int RepGrpID = 0;
        /// <summary>
        ///  GZ.GroupID
        /// </summary>
        public const int GroupID = 1;
        /// <summary>
        ///  GZ.StatNo
        /// </summary>
        public const int StatNo = 2;
        /// <summary>
        ///  GZ.SeqNo
        /// </summary>
        public const int SeqNo = 3;
        /// <summary>
        ///  GZ.From
        /// </summary>
        public const int From = 4;
        /// <summary>
        ///  GZ.To
        /// </summary>
        public const int To = 5;
        /// <summary>
        ///  GZ.RepGrp
        /// </summary>
        public const int RepGrp = 6;
        /// <summary>
        ///  GZ.Group
        /// </summary>
        public const int Group = 7;
        /// <summary>
        ///  GZ.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  GZ.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  GZ.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  GZ.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  GZ.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  GZ.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  GZ.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
