namespace update.Crm.Schema
{
	using update.Lib.Contracts;
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("RO", Vertical=VerticalType.VerticalFull)]
	[FieldIdsAttribute("PA", Vertical=VerticalType.VerticalHeatling)]
	public static class PartnerRoleFieldIds
	{

        ///<summary>"CoGrp", "CoGrp", ""</summary>
        public const int CoGrp = 0;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public const int CoNo = 1;

        ///<summary>"PeGrp", "PeGrp", ""</summary>
        public const int PeGrp = 2;

        ///<summary>"PeNo", "PeNo", ""</summary>
        public const int PeNo = 3;

        ///<summary>"LinkType", "4006", ""</summary>
        public const int LinkType = 4006;

        ///<summary>"TableName", "TableName", ""</summary>
        public const int TableName = 5;

        ///<summary>"LinkStatNo", "4007", ""</summary>
        public const int LinkStatNo = 4007;

        ///<summary>"LinkSeqNo", "4008", ""</summary>
        public const int LinkSeqNo = 4008;

        ///<summary>"LinkPosNo", "LinkPosNo", ""</summary>
        public const int LinkPosNo = 8;

        ///<summary>"PartnerRole", "PartnerRole", ""</summary>
        public const int PartnerRole = 9;

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 10;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 11;

        ///<summary>"Company", "Company", ""</summary>
        public const int Company = 12;

        ///<summary>"Country", "Country", ""</summary>
        public const int Country = 13;

        ///<summary>"ZipCode", "ZipCode", ""</summary>
        public const int ZipCode = 14;

        ///<summary>"City", "City", ""</summary>
        public const int City = 15;

        ///<summary>"Street", "Street", ""</summary>
        public const int Street = 16;

        ///<summary>"Country Code", "Country Code", ""</summary>
        public const int CountryCode = 17;

        ///<summary>"AreaCode", "AreaCode", ""</summary>
        public const int AreaCode = 18;

        ///<summary>"TelComp", "TelComp", ""</summary>
        public const int TelComp = 19;

        ///<summary>"Sex", "Sex", ""</summary>
        public const int Sex = 20;

        ///<summary>"Title", "Title", ""</summary>
        public const int Title = 22;

        ///<summary>"LastName", "LastName", ""</summary>
        public const int LastName = 23;

        ///<summary>"FirstName", "FirstName", ""</summary>
        public const int FirstName = 24;

        ///<summary>"TelPers", "TelPers", ""</summary>
        public const int TelPers = 25;

        ///<summary>"PartnerCompany", "Partner Company", ""</summary>
        public const int PartnerCompany = 26;

        ///<summary>"Partner Country", "", ""</summary>
        public const int PartnerCountry = 27;

        ///<summary>"Partner ZipCode", "", ""</summary>
        public const int PartnerZipCode = 28;

        ///<summary>"Partner City", "", ""</summary>
        public const int PartnerCity = 29;

        ///<summary>"Partner Street", "", ""</summary>
        public const int PartnerStreet = 30;

        ///<summary>"Partner COuntryCode", "", ""</summary>
        public const int PartnerCountryCode = 31;

        ///<summary>"Partner Area Code", "", ""</summary>
        public const int PartnerAreaCode = 32;

        ///<summary>"Parnter Tel.", "", ""</summary>
        public const int PartnerTel = 33;

        ///<summary>"Partner Sex", "", ""</summary>
        public const int PartnerSex = 34;

        ///<summary>"Partner Qualification", "", ""</summary>
        public const int PartnerQualification = 35;

        ///<summary>"Partner Title", "", ""</summary>
        public const int PartnerTitle = 36;

        ///<summary>"Partner Last NAme", "", ""</summary>
        public const int PartnerLastName = 37;

        ///<summary>"Partner First Name", "", ""</summary>
        public const int PartnerFirstName = 38;

        ///<summary>"Partner Tel.", "", ""</summary>
        public const int PartnerTelPers = 39;

        ///<summary>"HeadExtKey", "", ""</summary>
        public const int HeadExtKey = 40;

        ///<summary>"PosExtKey", "", ""</summary>
        public const int PosExtKey = 41;

        ///<summary>"Document1", "", ""</summary>
        public const int Document1 = 42;

        ///<summary>"Document12", "", ""</summary>
        public const int Document2 = 43;

        ///<summary>"MatchupStatus", "", ""</summary>
        public const int MatchupStatus = 44;

        ///<summary>"MatchupDate", "", ""</summary>
        public const int MatchupDate = 45;

        ///<summary>"MatchupTime", "", ""</summary>
        public const int MatchupTime = 46;

        ///<summary>"MatchupMode", "", ""</summary>
        public const int MatchupMode = 47;

        ///<summary>"FreeK1", "FreeK1", ""</summary>
        public const int FreeK1 = 48;

        ///<summary>"FreeK2", "FreeK2", ""</summary>
        public const int FreeK2 = 49;

        ///<summary>"FreeK3", "FreeK3", ""</summary>
        public const int FreeK3 = 50;

        ///<summary>"FreeK4", "FreeK4", ""</summary>
        public const int FreeK4 = 51;

        ///<summary>"FreeK5", "FreeK5", ""</summary>
        public const int FreeK5 = 52;

        ///<summary>"FreeC1", "FreeC1", ""</summary>
        public const int FreeC1 = 53;

        ///<summary>"FreeC2", "FreeC2", ""</summary>
        public const int FreeC2 = 54;

        ///<summary>"FreeC3", "FreeC3", ""</summary>
        public const int FreeC3 = 55;

        ///<summary>"FreeC4", "FreeC4", ""</summary>
        public const int FreeC4 = 56;

        ///<summary>"FreeC5", "FreeC5", ""</summary>
        public const int FreeC5 = 57;

        ///<summary>"FreeN1", "FreeN1", ""</summary>
        public const int FreeN1 = 58;

        ///<summary>"FreeN2", "FreeN2", ""</summary>
        public const int FreeN2 = 59;

        ///<summary>"FreeN3", "FreeN3", ""</summary>
        public const int FreeN3 = 60;

        ///<summary>"FreeN4", "FreeN4", ""</summary>
        public const int FreeN4 = 61;

        ///<summary>"FreeN5", "FreeN5", ""</summary>
        public const int FreeN5 = 62;

        ///<summary>"FreeD1", "FreeD1", ""</summary>
        public const int FreeD1 = 63;

        ///<summary>"FreeD2", "FreeD2", ""</summary>
        public const int FreeD2 = 64;

        ///<summary>"FreeD3", "FreeD3", ""</summary>
        public const int FreeD3 = 65;

        ///<summary>"FreeD4", "FreeD4", ""</summary>
        public const int FreeD4 = 66;

        ///<summary>"FreeD5", "FreeD5", ""</summary>
        public const int FreeD5 = 67;

        ///<summary>"FreeL1", "FreeL1", ""</summary>
        public const int FreeL1 = 68;

        ///<summary>"FreeL2", "FreeL2", ""</summary>
        public const int FreeL2 = 69;

        ///<summary>"FreeL3", "FreeL3", ""</summary>
        public const int FreeL3 = 70;

        ///<summary>"FreeL4", "FreeL4", ""</summary>
        public const int FreeL4 = 71;

        ///<summary>"FreeL5", "FreeL5", ""</summary>
        public const int FreeL5 = 72;

        ///<summary>"FreeDec1", "FreeDec1", ""</summary>
        public const int FreeDec1 = 73;

        ///<summary>"FreeDec2", "FreeDec2", ""</summary>
        public const int FreeDec2 = 74;

        ///<summary>"FreeDec3", "FreeDec3", ""</summary>
        public const int FreeDec3 = 75;

        ///<summary>"FreeDec4", "FreeDec4", ""</summary>
        public const int FreeDec4 = 76;

        ///<summary>"FreeDec5", "FreeDec5", ""</summary>
        public const int FreeDec5 = 77;

        ///<summary>"New", "4010", ""</summary>
        public const int New = 4010;

        ///<summary>"Upd", "4011", ""</summary>
        public const int Upd = 4011;

        ///<summary>"DelCd", "4013", ""</summary>
        public const int DelCd = 4013;

        ///<summary>"Astnr", "4012", ""</summary>
        public const int Astnr = 4012;

        ///<summary>"CmCd", "4014", ""</summary>
        public const int CmCd = 4014;

        ///<summary>"Person", "Person", ""</summary>
        public const int Person = 83;

        ///<summary>"Link", "Link", ""</summary>
        public const int Link = 84;

        ///<summary>"Inactive", "Inactive", ""</summary>
        public const int Inactive = 85;

        ///<summary>"BeginDate", "BeginDate", ""</summary>
        public const int BeginDate = 86;

        ///<summary>"EndDate", "EndDate", ""</summary>
        public const int EndDate = 87;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
