namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("02")]
    public static class IDTableFieldIds {
        /// <summary>
        ///  02.File
        /// </summary>
        public const int File = 0;
        /// <summary>
        ///  02.Index
        /// </summary>
        public const int Index = 1;
        /// <summary>
        ///  02.No1
        /// </summary>
        public const int No1 = 2;
        /// <summary>
        ///  02.No2
        /// </summary>
        public const int No2 = 3;
        /// <summary>
        ///  02.No2from
        /// </summary>
        public const int No2from = 4;
        /// <summary>
        ///  02.No2till
        /// </summary>
        public const int No2till = 5;
        /// <summary>
        ///  02.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  02.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  02.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  02.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  02.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  02.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  02.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
