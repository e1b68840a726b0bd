using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "FI" (Company Master Data). </summary>
	[FieldIds("FI", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CompanyFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "Postl. Code PO Box"
		/// </summary>
		public const int ZipCodePOBox = 11;

		/// <summary>
		/// "Modem"
		/// </summary>
		public static int Modem;

		/// <summary>
		/// "VAT,tax ID No."
		/// </summary>
		public const int VATTaxIdNo = 22;

		/// <summary>
		/// "AuthID(R) A optional"
		/// </summary>
		public const int Rep1opt = 25;

		/// <summary>
		/// "AuthID(R) B optional"
		/// </summary>
		public const int Rep2opt = 27;

		/// <summary>
		/// "Industry Sector"
		/// </summary>
		public static int Sector;

		/// <summary>
		/// "Sector2"
		/// </summary>
		public static int Sector2;

		/// <summary>
		/// "Sector3"
		/// </summary>
		public static int Sector3;

		/// <summary>
		/// "Territory"
		/// </summary>
		public const int Territory = 40;

		/// <summary>
		/// "District"
		/// </summary>
		public const int District = 41;

		/// <summary>
		/// "Payt terms"
		/// </summary>
		public static int PaymCond;

		/// <summary>
		/// "Delivery Terms"
		/// </summary>
		public static int DelivCond;

		/// <summary>
		/// "Credit Limit"
		/// </summary>
		public static int CreditLimit;

		/// <summary>
		/// "Act. Past Due"
		/// </summary>
		public const int OutstandingAmount = 46;

		/// <summary>
		/// "Amount past due"
		/// </summary>
		public const int PastDueAmount = 47;

		/// <summary>
		/// "Reminder Status"
		/// </summary>
		public static int ReminderStatus;

		/// <summary>
		/// "Source"
		/// </summary>
		public const int Source = 49;

		/// <summary>
		/// "Branch Office"
		/// </summary>
		public const int BranchOffice = 50;

		/// <summary>
		/// "CorpNo."
		/// </summary>
		public const int CorpNo = 51;

		/// <summary>
		/// "CorpDiscnt."
		/// </summary>
		public const int CorpDiscnt = 52;

		/// <summary>
		/// "Group Name"
		/// </summary>
		public const int CorporationName = 53;

		/// <summary>
		/// "Character of Legal Entity"
		/// </summary>
		public const int LegalStatus = 54;

		/// <summary>
		/// "Year Founded"
		/// </summary>
		public static int Founded;

		/// <summary>
		/// "Corp.Pr.cat."
		/// </summary>
		public const int CorpPriceList = 56;

		/// <summary>
		/// "Memo)"
		/// </summary>
		public static int Text;

		/// <summary>
		/// "no one uses: Free par. group 1 "
		/// </summary>
		public static int FreeP1;

		/// <summary>
		/// "no one uses: Free par. group 2 "
		/// </summary>
		public static int FreeP2;

		/// <summary>
		/// "no one uses: Free par. group 3 "
		/// </summary>
		public static int FreeP3;

		/// <summary>
		/// "Indiv.Pr.cat."
		/// </summary>
		public static int IndivPriceList;

		/// <summary>
		/// "State"
		/// </summary>
		public const int State = 95;

		/// <summary>
		/// "Activity type"
		/// </summary>
		public const int ActivityType = 96;

		/// <summary>
		/// "MergerCompGrp"
		/// </summary>
		public const int MergeCoGr = 97;

		/// <summary>
		/// "Merger Company"
		/// </summary>
		public static int MergeCoNo;

		/// <summary>
		/// "Sector4"
		/// </summary>
		public const int Sector4 = 99;

		/// <summary>
		/// "Secondary addressGroup 1 (R)"
		/// </summary>
		public const int SecGr1 = 100;

		/// <summary>
		/// "Secondary addressGroup 2 (R)"
		/// </summary>
		public const int SecGr2 = 101;

		/// <summary>
		/// "Secondary addressGroup 3 (R)"
		/// </summary>
		public const int SecGr3 = 102;

		/// <summary>
		/// "Secondary addressGroup 4 (R)"
		/// </summary>
		public const int SecGr4 = 103;

		/// <summary>
		/// "Secondary address1 (R)T"
		/// </summary>
		public const int SecNo1 = 104;

		/// <summary>
		/// "Secondary address2 (R)"
		/// </summary>
		public const int SecNo2 = 105;

		/// <summary>
		/// "Secondary address3 (R)"
		/// </summary>
		public const int SecNo3 = 106;

		/// <summary>
		/// "Secondary address4 (R)"
		/// </summary>
		public const int SecNo4 = 107;

		/// <summary>
		/// "Selection field 1"
		/// </summary>
		public const int SelField1 = 108;

		/// <summary>
		/// "Selection field 2"
		/// </summary>
		public const int SelField2 = 109;

		/// <summary>
		/// "Selection field 3"
		/// </summary>
		public const int SelField3 = 110;

		/// <summary>
		/// "Selection field 4"
		/// </summary>
		public const int SelField4 = 111;

		/// <summary>
		/// "Extension"
		/// </summary>
		public const int TelExt = 112;

		/// <summary>
		/// "Free group A"
		/// </summary>
		public const int FreeCG = 113;

		/// <summary>
		/// "Free Date A"
		/// </summary>
		public const int FreeCD1 = 114;

		/// <summary>
		/// "Free Date B"
		/// </summary>
		public const int FreeCD2 = 115;

		/// <summary>
		/// "Free Date C"
		/// </summary>
		public const int FreeCD3 = 116;

		/// <summary>
		/// "Document2"
		/// </summary>
		public static int Document1;

		/// <summary>
		/// "Document3"
		/// </summary>
		public static int Document2;

		/// <summary>
		/// "Auth. ID C"
		/// </summary>
		public const int Rep3ID = 119;

		/// <summary>
		/// "Auth. ID D"
		/// </summary>
		public const int Rep4ID = 120;

		/// <summary>
		/// "Auth. ID E"
		/// </summary>
		public const int Rep5ID = 121;

		/// <summary>
		/// "Matchup Status"
		/// </summary>
		public static int MatchupStatus;

		/// <summary>
		/// "Match. Date"
		/// </summary>
		public static int MatchupDate;

		/// <summary>
		/// "Match. time"
		/// </summary>
		public static int MatchupTime;

		/// <summary>
		/// "Match. mode"
		/// </summary>
		public static int MatchupMode;

		/// <summary>
		/// "Auth.id(G) C"
		/// </summary>
		public const int Rep3GrpID = 129;

		/// <summary>
		/// "Auth.id(G) D"
		/// </summary>
		public const int Rep4GrpID = 130;

		/// <summary>
		/// "Auth.id(G) E"
		/// </summary>
		public const int Rep5GrpID = 131;

		/// <summary>
		/// "Auth. ID C (R)"
		/// </summary>
		public const int Rep3 = 134;

		/// <summary>
		/// "Auth. ID D (R)"
		/// </summary>
		public const int Rep4 = 135;

		/// <summary>
		/// "Auth. ID E (R)"
		/// </summary>
		public const int Rep5 = 136;

		/// <summary>
		/// "Auth. ID C (grp.R)"
		/// </summary>
		public const int Rep3Grp = 139;

		/// <summary>
		/// "Auth. ID D (grp.R)"
		/// </summary>
		public const int Rep4Grp = 140;

		/// <summary>
		/// "Auth. ID E (grp.R)"
		/// </summary>
		public const int Rep5Grp = 141;

		/// <summary>
		/// "no one uses: Free Catalog 4"
		/// </summary>
		public static int FreeK4;

		/// <summary>
		/// "no one uses: Free Catalog 5"
		/// </summary>
		public static int FreeK5;

		/// <summary>
		/// "no one uses: Free Catalog 6"
		/// </summary>
		public static int FreeK6;

		/// <summary>
		/// "no one uses: Free Catalog 7"
		/// </summary>
		public static int FreeK7;

		/// <summary>
		/// "no one uses: Free Catalog 8"
		/// </summary>
		public static int FreeK8;

		/// <summary>
		/// "no one uses: Free Text 4"
		/// </summary>
		public static int FreeC4;

		/// <summary>
		/// "no one uses: Free Text 5"
		/// </summary>
		public static int FreeC5;

		/// <summary>
		/// "no one uses: Free Text 6"
		/// </summary>
		public static int FreeC6;

		/// <summary>
		/// "no one uses: Free Text 7"
		/// </summary>
		public static int FreeC7;

		/// <summary>
		/// "no one uses: Free Text 8"
		/// </summary>
		public static int FreeC8;

		/// <summary>
		/// "no one uses: Free Text 9"
		/// </summary>
		public static int FreeC9;

		/// <summary>
		/// "no one uses: Free Text 10"
		/// </summary>
		public static int FreeC10;

		/// <summary>
		/// "no one uses: Free Text 11"
		/// </summary>
		public static int FreeC11;

		/// <summary>
		/// "no one uses: Free Number 4"
		/// </summary>
		public static int FreeN4;

		/// <summary>
		/// "no one uses: Free Number 5"
		/// </summary>
		public static int FreeN5;

		/// <summary>
		/// "no one uses: Free Number 6"
		/// </summary>
		public static int FreeN6;

		/// <summary>
		/// "no one uses: Free Date 4"
		/// </summary>
		public static int FreeD4;

		/// <summary>
		/// "no one uses: Free Date 5"
		/// </summary>
		public static int FreeD5;

		/// <summary>
		/// "no one uses: Free Date 6"
		/// </summary>
		public static int FreeD6;
        /*$GeneratedEnd$*/
    }
}
