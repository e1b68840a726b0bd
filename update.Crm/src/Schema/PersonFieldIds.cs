namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("KP")]
	public static class PersonFieldIds
	{

        ///<summary>"Sex", "Sex", ""</summary>
        public static int Sex;

        ///<summary>"LastName", "Last Name", "men_namea"</summary>
        public static int LastName;

        ///<summary>"FirstName", "First Name", "men_vorname"</summary>
        public static int FirstName;

        ///<summary>"IntAddr", "Internal Usage Field", ""</summary>
        public static int IntAddr;

        ///<summary>"Tel1", "Tel 1", "men_tel1"</summary>
        public static int Tel1;

        ///<summary>"Tel2", "Tel2", "men_tel2"</summary>
        public static int Tel2;

        ///<summary>"Fax", "Fax", "men_fax"</summary>
        public static int Fax;

        ///<summary>"Email1", "Email1", ""</summary>
        [FieldIdAttribute("KP", "E-mail1")]
        public static int Email1;

        ///<summary>"Email2", "Email2", ""</summary>
        [FieldIdAttribute("KP", "E-mail2")]
        public static int Email2;

        ///<summary>"Division", "Division", ""</summary>
        public static int Division;

        ///<summary>"Position", "Position", ""</summary>
        public static int Position;

        ///<summary>"RepID", "RepID", "men_rep_id"</summary>
        public static int RepID;

        ///<summary>"Rep2ID", "Rep2ID", "men_rep_id2"</summary>
        public static int Rep2ID;

        ///<summary>"Priority", "Priority", "men_prioritaet"</summary>
        public static int Priority;

        ///<summary>"LeadStatus", "Lead Status", "men_leadstatus"</summary>
        public static int LeadStatus;

        ///<summary>"Influence", "Influence", "men_einfluss"</summary>
        public static int Influence;

        ///<summary>"Country", "Country", "men_land_t_f"</summary>
        public static int Country;

        ///<summary>"ZipCode", "Zip Code", ""</summary>
        public static int ZipCode;

        ///<summary>"City", "City", ""</summary>
        public static int City;

        ///<summary>"Street", "Street", "men_str_t_f"</summary>
        public static int Street;

        ///<summary>"County", "County", ""</summary>
        public static int County;

        ///<summary>"CountryCode", "Country Code", "men_lkz"</summary>
        public static int CountryCode;

        ///<summary>"AreaCode", "Area Code", ""</summary>
        public static int AreaCode;

        ///<summary>"TelPriv", "Tel (Private)", "men_tel1_pri"</summary>
        public static int TelPriv;

        ///<summary>"FaxPriv", "Fax (Private)", "men_fax_priv"</summary>
        public static int FaxPriv;

        ///<summary>"Lang", "Language", ""</summary>
        public static int Lang;

        ///<summary>"DOB", "DOB", "men_gebdat"</summary>
        public static int DOB;

        ///<summary>"Label", "Label", "men_label"</summary>
        public static int Label;

        ///<summary>"Salutation", "Salutation", "men_anrede"</summary>
        public static int Salutation;

        ///<summary>"Gift", "Address Code", "men_gm_anred"</summary>
        public static int Gift;

        ///<summary>"VisitFrq", "Visit Frequency", "men_fr_we"</summary>
        public static int VisitFrq;

        ///<summary>"VisitUnit", "Visit Frequency Part", "men_ein_we"</summary>
        public static int VisitUnit;

        ///<summary>"VisitDay", "Visit Day", "men_wotag_wt"</summary>
        public static int VisitDay;

        ///<summary>"VisitFrom", "Visit From", "men_von_wt_t"</summary>
        public static int VisitFrom;

        ///<summary>"VisitTo", "Visit To", "men_bis_wt_t"</summary>
        public static int VisitTo;

        ///<summary>"TelFrq", "Telephone Frequency", ""</summary>
        public static int TelFrq;

        ///<summary>"TelUnit", "Telephone Frequency Part", ""</summary>
        public static int TelUnit;

        ///<summary>"TelDay", "Telephone Day", ""</summary>
        public static int TelDay;

        ///<summary>"TelFrom", "Telephone From", ""</summary>
        public static int TelFrom;

        ///<summary>"TelTo", "Telephone To", ""</summary>
        public static int TelTo;

        ///<summary>"CoGrp", "Company Group", ""</summary>
        public static int CoGrp;

        ///<summary>"CoNo", "Company No", ""</summary>
        public static int CoNo;

        ///<summary>"PeGrp", "Address Group", ""</summary>
        public static int PeGrp;

        ///<summary>"PeNo", "Address No", ""</summary>
        public static int PeNo;

        ///<summary>"Postcode", "Postcode", ""</summary>
        public static int Postcode;

        ///<summary>"EPeGrp", "Parent Address Group", ""</summary>
        public static int EPeGrp;

        ///<summary>"EPeNo", "Parent Address Number", ""</summary>
        public static int EPeNo;

        ///<summary>"Title", "Title", ""</summary>
        public static int Title;

        ///<summary>"TelMobile", "Mobile No.", "men_handy"</summary>
        public static int TelMobile;

        ///<summary>"Internet", "Internet", "men_internet"</summary>
        public static int Internet;

        ///<summary>"Ranking", "Ranking", "men_rang"</summary>
        public static int Ranking;

        ///<summary>"Text", "Text", ""</summary>
        public static int Text;

        ///<summary>"FreeK1", "FreeK1", ""</summary>
        public static int FreeK1;

        ///<summary>"FreeK2", "FreeK2", ""</summary>
        public static int FreeK2;

        ///<summary>"FreeK3", "FreeK3", ""</summary>
        public static int FreeK3;

        ///<summary>"FreeC1", "FreeC1", ""</summary>
        public static int FreeC1;

        ///<summary>"FreeC2", "FreeC2", ""</summary>
        public static int FreeC2;

        ///<summary>"FreeC3", "FreeC3", ""</summary>
        public static int FreeC3;

        ///<summary>"FreeN1", "FreeN1", ""</summary>
        public static int FreeN1;

        ///<summary>"FreeN2", "FreeN2", ""</summary>
        public static int FreeN2;

        ///<summary>"FreeN3", "FreeN3", ""</summary>
        public static int FreeN3;

        ///<summary>"ExclActivity", "ExclActivity", ""</summary>
        public static int ExclActivity;

        ///<summary>"ExclSelection", "ExclSelection", ""</summary>
        public static int ExclSelection;

        ///<summary>"ExtSystem", "External System", ""</summary>
        public static int ExtSystem;

        ///<summary>"ExtKey", "External Key", ""</summary>
        public static int ExtKey;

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

        ///<summary>"FreeD1", "FreeD1", ""</summary>
        public static int FreeD1;

        ///<summary>"FreeD2", "FreeD2", ""</summary>
        public static int FreeD2;

        ///<summary>"FreeD3", "FreeD3", ""</summary>
        public static int FreeD3;

        ///<summary>"FreeDec1", "FreeDec1", ""</summary>
        public static int FreeDec1;

        ///<summary>"FreeDec2", "FreeDec2", ""</summary>
        public static int FreeDec2;

        ///<summary>"FreeDec3", "FreeDec3", ""</summary>
        public static int FreeDec3;

        ///<summary>"FreeL1", "FreeL1", ""</summary>
        public static int FreeL1;

        ///<summary>"FreeL2", "FreeL2", ""</summary>
        public static int FreeL2;

        ///<summary>"FreeL3", "FreeL3", ""</summary>
        public static int FreeL3;

        ///<summary>"TenantNo", "4003", ""</summary>
        public const int TenantNo = 4003;

        ///<summary>"RepGrpID", "RepGrpID", ""</summary>
        public static int RepGrpID;

        ///<summary>"Rep2GrpID", "Rep2GrpID", ""</summary>
        public static int Rep2GrpID;

        ///<summary>"Rep", "Rep", ""</summary>
        public static int Rep;

        ///<summary>"Rep2", "Rep2", ""</summary>
        public static int Rep2;

        ///<summary>"RepGrp", "RepGrp", ""</summary>
        public static int RepGrp;

        ///<summary>"Rep2Grp", "Rep2Grp", ""</summary>
        public static int Rep2Grp;

        ///<summary>"PreferredChannel", "Preferred Channel", ""</summary>
        public static int PreferredChannel;

        ///<summary>"MainPersonSystem", "Main Person System", ""</summary>
        public static int MainPersonSystem;

        ///<summary>"MainPersonKey", "Main Person Key", ""</summary>
        public static int MainPersonKey;

        ///<summary>"PeType", "Address Group 1", "men_adr_typ"</summary>
        public static int PeType;

        ///<summary>"PeType2", "Address Group 2", "men_adr_typ2"</summary>
        public static int PeType2;

        ///<summary>"PeType3", "Address Group 3", "men_adr_typ3"</summary>
        public static int PeType3;

        ///<summary>"PeType4", "Address Group 4", "men_adr_typ4"</summary>
        public static int PeType4;

        ///<summary>"PeType5", "Address Group 5", "men_adr_typ5"</summary>
        public static int PeType5;

        ///<summary>"Currency", "4005", ""</summary>
        public const int Currency = 4005;

        ///<summary>"Fees", "Fees", "men_honorar"</summary>
        public static int Fees;

        ///<summary>"DisturbanceAllowance", "Disturbance Allowance", "men_storno"</summary>
        public static int DisturbanceAllowance;

        ///<summary>"SpeechRating", "Speech Rating", "men_rerating"</summary>
        public static int SpeechRating;

        ///<summary>"Fees2C", "Fees2C", ""</summary>
        public static int Fees2C;

        ///<summary>"DisturbanceAllowance2C", "DisturbanceAllowance2C", ""</summary>
        public static int DisturbanceAllowance2C;

        ///<summary>"KpGrp", "Contact Person Group", ""</summary>
        public static int KpGrp;

        ///<summary>"KpNo", "Contact Person Number", ""</summary>
        public static int KpNo;

        ///<summary>"LinkedInURL", "LinkedInURL", ""</summary>
        public static int LinkedInURL;

        ///<summary>"XingURL", "XingURL", ""</summary>
        public static int XingURL;

        ///<summary>"TwitterURL", "TwitterURL", ""</summary>
        public static int TwitterURL;

        ///<summary>"GooglePlusURL", "GooglePlusURL", ""</summary>
        public static int GooglePlusURL;

        ///<summary>"FacebookURL", "FacebookURL", ""</summary>
        public static int FacebookURL;

        ///<summary>"Latitude", "Latitude", ""</summary>
        public static int Latitude;

        ///<summary>"Longitude", "Longitude", ""</summary>
        public static int Longitude;

        ///<summary>"GeoCoordPrecision", "GeocoordPrecision, Precision of the geocode", ""</summary>
        public static int GeoCoordPrecision;

        ///<summary>"GeoCoordLastUpdated", "GeoCoord_timestamp", ""</summary>
        public static int GeoCoordLastUpdated;

        ///<summary>"Image", "Image", ""</summary>
        public static int Image;

        ///<summary>"PrivateCustomer", "Private Customer", ""</summary>
        public static int PrivateCustomer;

        ///<summary>"PrivateMobileTel", "Private Mobile", ""</summary>
        public static int PrivateMobileTel;

        ///<summary>"ABC", "ABC", ""</summary>
        public static int ABC;

        ///<summary>"Nationality", "Nationality", ""</summary>
        public static int Nationality;

        ///<summary>"Inactive", "Inactive", "men_deaktiv"</summary>
        public static int Inactive;

        ///<summary>"ReasonForExclusion", "ReasonForExclusion", "men_ausschla"</summary>
        public static int ReasonForExclusion;

        ///<summary>"ActiveSince", "ActiveSince", "men_dak_seit"</summary>
        public static int ActiveSince;

        ///<summary>"InactiveSince", "InactiveSince", ""</summary>
        public static int InactiveSince;

        ///<summary>"DeactivatedByRepID", "DeactivatedByRepID", ""</summary>
        public static int DeactivatedByRepID;

        ///<summary>"DeactivatedByRep", "DeactivatedByRep", ""</summary>
        public static int DeactivatedByRep;

        ///<summary>"ReasonForExclusionPE", "ReasonForExclusionPE", ""</summary>
        public static int ReasonForExclusionPE;

        ///<summary>"InactivePE", "InactivePE", ""</summary>
        public static int InactivePE;

        ///<summary>"ActiveSincePE", "ActiveSincePE", ""</summary>
        public static int ActiveSincePE;

        ///<summary>"InactiveSincePE", "InactiveSincePE", ""</summary>
        public static int InactiveSincePE;

        ///<summary>"DeactivatedPE_ByRepID", "DeactivatedPE_ByRepID", ""</summary>
        public static int DeactivatedPE_ByRepID;

        ///<summary>"DeactivatedPE_ByRep", "DeactivatedPE_ByRep", ""</summary>
        public static int DeactivatedPE_ByRep;

        ///<summary>"SkypeForBusinessID1", "SkypeForBusinessID1", ""</summary>
        public static int SkypeForBusinessID1;

        ///<summary>"SkypeForBusinessID2", "SkypeForBusinessID2", ""</summary>
        public static int SkypeForBusinessID2;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
