namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("I1")]
    public static class HomepageHitsFieldIds {
        /// <summary>
        ///  I1.CoGrp
        /// </summary>
        public const int CoGrp = 0;
        /// <summary>
        ///  I1.CoNo
        /// </summary>
        public const int CoNo = 1;
        /// <summary>
        ///  I1.PeGrp
        /// </summary>
        public const int PeGrp = 2;
        /// <summary>
        ///  I1.PeNo
        /// </summary>
        public const int PeNo = 3;
        /// <summary>
        ///  I1.ProspectStatNo
        /// </summary>
        public const int ProspectStatNo = 4;
        /// <summary>
        ///  I1.ProspectSeqNo
        /// </summary>
        public const int ProspectSeqNo = 5;
        /// <summary>
        ///  I1.LoginDate
        /// </summary>
        public const int LoginDate = 6;
        /// <summary>
        ///  I1.LoginTime
        /// </summary>
        public const int LoginTime = 7;
        /// <summary>
        ///  I1.LogoutDate
        /// </summary>
        public const int LogoutDate = 8;
        /// <summary>
        ///  I1.LogoutTime
        /// </summary>
        public const int LogoutTime = 9;
        /// <summary>
        ///  I1.InterestGrp1
        /// </summary>
        public const int InterestGrp1 = 10;
        /// <summary>
        ///  I1.Interest1
        /// </summary>
        public const int Interest1 = 11;
        /// <summary>
        ///  I1.InterestGrp2
        /// </summary>
        public const int InterestGrp2 = 12;
        /// <summary>
        ///  I1.Interest2
        /// </summary>
        public const int Interest2 = 13;
        /// <summary>
        ///  I1.InterestGrp3
        /// </summary>
        public const int InterestGrp3 = 14;
        /// <summary>
        ///  I1.Interest3
        /// </summary>
        public const int Interest3 = 15;
        /// <summary>
        ///  I1.InterestGrp4
        /// </summary>
        public const int InterestGrp4 = 16;
        /// <summary>
        ///  I1.Interest4
        /// </summary>
        public const int Interest4 = 17;
        /// <summary>
        ///  I1.InterestGrp5
        /// </summary>
        public const int InterestGrp5 = 18;
        /// <summary>
        ///  I1.Interest5
        /// </summary>
        public const int Interest5 = 19;
        /// <summary>
        ///  I1.InterestGrp6
        /// </summary>
        public const int InterestGrp6 = 20;
        /// <summary>
        ///  I1.Interest6
        /// </summary>
        public const int Interest6 = 21;
        /// <summary>
        ///  I1.InterestGrp7
        /// </summary>
        public const int InterestGrp7 = 22;
        /// <summary>
        ///  I1.Interest7
        /// </summary>
        public const int Interest7 = 23;
        /// <summary>
        ///  I1.InterestGrp8
        /// </summary>
        public const int InterestGrp8 = 24;
        /// <summary>
        ///  I1.Interest8
        /// </summary>
        public const int Interest8 = 25;
        /// <summary>
        ///  I1.InterestGrp9
        /// </summary>
        public const int InterestGrp9 = 26;
        /// <summary>
        ///  I1.Interest9
        /// </summary>
        public const int Interest9 = 27;
        /// <summary>
        ///  I1.InterestGrp10
        /// </summary>
        public const int InterestGrp10 = 28;
        /// <summary>
        ///  I1.Interest10
        /// </summary>
        public const int Interest10 = 29;
        /// <summary>
        ///  I1.StatNo
        /// </summary>
        public const int StatNo = 30;
        /// <summary>
        ///  I1.SeqNo
        /// </summary>
        public const int SeqNo = 31;
        /// <summary>
        ///  I1.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  I1.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  I1.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  I1.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  I1.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  I1.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  I1.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
