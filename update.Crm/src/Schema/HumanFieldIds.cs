namespace update.Crm.Schema {
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("PE")]
    public static class HumanFieldIds {
        /// <summary>
        ///  PE.PeGrp
        /// </summary>
        public const int PeGrp = 0;
        /// <summary>
        ///  PE.PeNo
        /// </summary>
        public const int PeNo = 1;
        /// <summary>
        ///  PE.Sex
        /// </summary>
        public const int Sex = 2;
        /// <summary>
        ///  PE.LastName
        /// </summary>
        public const int LastName = 3;
        /// <summary>
        ///  PE.FirstName
        /// </summary>
        public const int FirstName = 4;
        /// <summary>
        ///  PE.Email1
        /// </summary>
        public const int Email1 = 5;
        /// <summary>
        ///  PE.Country
        /// </summary>
        public const int Country = 6;
        /// <summary>
        ///  PE.ZipCode
        /// </summary>
        public const int ZipCode = 7;
        /// <summary>
        ///  PE.City
        /// </summary>
        public const int City = 8;
        /// <summary>
        ///  PE.Street
        /// </summary>
        public const int Street = 9;
        /// <summary>
        ///  PE.County
        /// </summary>
        public const int County = 10;
        /// <summary>
        ///  PE.CountryCode
        /// </summary>
        public const int CountryCode = 11;
        /// <summary>
        ///  PE.AreaCode
        /// </summary>
        public const int AreaCode = 12;
        /// <summary>
        ///  PE.TelPriv
        /// </summary>
        public const int TelPriv = 13;
        /// <summary>
        ///  PE.FaxPriv
        /// </summary>
        public const int FaxPriv = 14;
        /// <summary>
        ///  PE.DOB
        /// </summary>
        public const int DOB = 15;
        /// <summary>
        ///  PE.Postcode
        /// </summary>
        public const int Postcode = 16;
        /// <summary>
        ///  PE.Lang
        /// </summary>
        public const int Lang = 17;
        /// <summary>
        ///  PE.Qualification
        /// </summary>
        public const int Qualification = 18;
        /// <summary>
        ///  PE.RepID
        /// </summary>
        public const int RepID = 19;
        /// <summary>
        ///  PE.RepGrpID
        /// </summary>
        public const int RepGrpID = 20;
        /// <summary>
        ///  PE.Rep2ID
        /// </summary>
        public const int Rep2ID = 21;
        /// <summary>
        ///  PE.Rep2GrpID
        /// </summary>
        public const int Rep2GrpID = 22;
        /// <summary>
        ///  PE.MergePeGr
        /// </summary>
        public const int MergePeGr = 23;
        /// <summary>
        ///  PE.MergePeNo
        /// </summary>
        public const int MergePeNo = 24;
        /// <summary>
        ///  PE.TenantNo
        /// </summary>
        public const int TenantNo = 4003;
        /// <summary>
        ///  PE.PeType
        /// </summary>
        public const int PeType = 26;
        /// <summary>
        ///  PE.PeType2
        /// </summary>
        public const int PeType2 = 27;
        /// <summary>
        ///  PE.PeType3
        /// </summary>
        public const int PeType3 = 28;
        /// <summary>
        ///  PE.PeType4
        /// </summary>
        public const int PeType4 = 29;
        /// <summary>
        ///  PE.PeType5
        /// </summary>
        public const int PeType5 = 30;
        /// <summary>
        ///  PE.Currency
        /// </summary>
        public const int Currency = 4005;
        /// <summary>
        ///  PE.Fees
        /// </summary>
        public const int Fees = 32;
        /// <summary>
        ///  PE.DisturbanceAllowance
        /// </summary>
        public const int DisturbanceAllowance = 33;
        /// <summary>
        ///  PE.SpeechRating
        /// </summary>
        public const int SpeechRating = 34;
        /// <summary>
        ///  PE.Internet
        /// </summary>
        public const int Internet = 35;
        /// <summary>
        ///  PE.ExtSystem
        /// </summary>
        public const int ExtSystem = 36;
        /// <summary>
        ///  PE.ExtKey
        /// </summary>
        public const int ExtKey = 37;
        /// <summary>
        ///  PE.Rep
        /// </summary>
        public const int Rep = 38;
        /// <summary>
        ///  PE.RepGrp
        /// </summary>
        public const int RepGrp = 39;
        /// <summary>
        ///  PE.Rep2
        /// </summary>
        public const int Rep2 = 40;
        /// <summary>
        ///  PE.Rep2Grp
        /// </summary>
        public const int Rep2Grp = 41;
        /// <summary>
        ///  PE.Fees2C
        /// </summary>
        public const int Fees2C = 42;
        /// <summary>
        ///  PE.DisturbanceAllowance2C
        /// </summary>
        public const int DisturbanceAllowance2C = 43;
        /// <summary>
        ///  PE.Text
        /// </summary>
        public static int Text;
        /// <summary>
        ///  PE.New
        /// </summary>
        public const int New = 4010;
        /// <summary>
        ///  PE.Upd
        /// </summary>
        public const int Upd = 4011;
        /// <summary>
        ///  PE.DelCd
        /// </summary>
        public const int DelCd = 4013;
        /// <summary>
        ///  PE.Astnr
        /// </summary>
        public const int Astnr = 4012;
        /// <summary>
        ///  PE.CmCd
        /// </summary>
        public const int CmCd = 4014;
        /// <summary>
        ///  PE.LeadStatus
        /// </summary>
        public static int LeadStatus;
        /// <summary>
        ///  PE.Label
        /// </summary>
        public static int Label;
        /// <summary>
        ///  PE.ExclActivity
        /// </summary>
        public static int ExclActivity;
        /// <summary>
        ///  PE.PreferredChannel
        /// </summary>
        public static int PreferredChannel;
        /// <summary>
        ///  PE.ExclSelection
        /// </summary>
        public static int ExclSelection;
        /// <summary>
        ///  PE.KpTC
        /// </summary>
        public static int KpTC;
        /// <summary>
        ///  PE.KpDC
        /// </summary>
        public static int KpDC;
        /// <summary>
        ///  PE.LinkedInURL
        /// </summary>
        public static int LinkedInURL;
        /// <summary>
        ///  PE.XingURL
        /// </summary>
        public static int XingURL;
        /// <summary>
        ///  PE.TwitterURL
        /// </summary>
        public static int TwitterURL;
        /// <summary>
        ///  PE.GooglePlusURL
        /// </summary>
        public static int GooglePlusURL;
        /// <summary>
        ///  PE.FacebookURL
        /// </summary>
        public static int FacebookURL;
        /// <summary>
        ///  PE.Latitude
        /// </summary>
        public static int Latitude;
        /// <summary>
        ///  PE.Longitude
        /// </summary>
        public static int Longitude;
        /// <summary>
        ///  PE.GeoCoordPrecision
        /// </summary>
        public static int GeoCoordPrecision;
        /// <summary>
        ///  PE.GeoCoordLastUpdated
        /// </summary>
        public static int GeoCoordLastUpdated;
        /// <summary>
        ///  PE.Image
        /// </summary>
        public static int Image;
        /// <summary>
        ///  PE.PrivateCustomer
        /// </summary>
        public static int PrivateCustomer;
        /// <summary>
        ///  PE.PrivateMobileTel
        /// </summary>
        public static int PrivateMobileTel;
        /// <summary>
        ///  PE.ABC
        /// </summary>
        public static int ABC;
        /// <summary>
        ///  PE.Nationality
        /// </summary>
        public static int Nationality;
        /// <summary>
        ///  PE.Inactive
        /// </summary>
        public static int Inactive;
        /// <summary>
        ///  PE.ReasonForExclusion
        /// </summary>
        public static int ReasonForExclusion;
        /// <summary>
        ///  PE.ActiveSince
        /// </summary>
        public static int ActiveSince;
        /// <summary>
        ///  PE.InactiveSince
        /// </summary>
        public static int InactiveSince;
        /// <summary>
        ///  PE.DeactivatedByRepID
        /// </summary>
        public static int DeactivatedByRepID;
        /// <summary>
        ///  PE.DeactivatedByRep
        /// </summary>
        public static int DeactivatedByRep;
        /// <summary>
        ///  PE.SkypeForBusinessID
        /// </summary>
        public static int SkypeForBusinessID;
        /// <summary>
        ///  PE.NewTime
        /// </summary>
        public const int NewTime = 4015;
        /// <summary>
        ///  PE.UpdTime
        /// </summary>
        public const int UpdTime = 4016;
    }
}
