namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("IA")]
    public static class IdeaFieldIds {
        /// <summary>
        ///  IA.PeGrp
        /// </summary>
        public const int PeGrp = 0;
        /// <summary>
        ///  IA.PeNo
        /// </summary>
        public const int PeNo = 1;
        /// <summary>
        ///  IA.StatNo
        /// </summary>
        public const int StatNo = 2;
        /// <summary>
        ///  IA.SeqNo
        /// </summary>
        public const int SeqNo = 3;
        /// <summary>
        ///  IA.Title
        /// </summary>
        public const int Title = 4;
        /// <summary>
        ///  IA.Content
        /// </summary>
        public const int Content = 5;
        /// <summary>
        ///  IA.Votes
        /// </summary>
        public const int Votes = 6;
        /// <summary>
        ///  IA.Topic
        /// </summary>
        public const int Topic = 7;
        /// <summary>
        ///  IA.Stage
        /// </summary>
        public const int Stage = 8;
        /// <summary>
        ///  IA.PostExtId
        /// </summary>
        public const int PostExtId = 9;
        /// <summary>
        ///  IA.SocCommLayer
        /// </summary>
        public const int SocCommLayer = 10;
        /// <summary>
        ///  IA.GuidTwist
        /// </summary>
        public const int GuidTwist = 11;
        /// <summary>
        ///  IA.TenantNo
        /// </summary>
        public const int TenantNo = 4003;
        /// <summary>
        ///  IA.Person
        /// </summary>
        public const int Person = 13;
        /// <summary>
        ///  IA.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  IA.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  IA.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  IA.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  IA.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  IA.IdeaTopic
        /// </summary>
        public const int IdeaTopic = 19;
        /// <summary>
        ///  IA.CommunityStage
        /// </summary>
        public const int CommunityStage = 20;
        /// <summary>
        ///  IA.CreatedFromTwist
        /// </summary>
        public const int CreatedFromTwist = 21;
        /// <summary>
        ///  IA.CreatedOn
        /// </summary>
        public const int CreatedOn = 22;
        /// <summary>
        ///  IA.CreatedAt
        /// </summary>
        public const int CreatedAt = 23;
        /// <summary>
        ///  IA.CoGrp
        /// </summary>
        public const int CoGrp = 24;
        /// <summary>
        ///  IA.CoNo
        /// </summary>
        public const int CoNo = 25;
        /// <summary>
        ///  IA.Company
        /// </summary>
        public const int Company = 26;
        /// <summary>
        ///  IA.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  IA.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
