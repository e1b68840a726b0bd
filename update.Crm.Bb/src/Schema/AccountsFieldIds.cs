using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "BK" (Promotion Processes). </summary>
	[FieldIds("BK", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class AccountsFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "Comp.Group"
		/// </summary>
		public const int CoGrp = 0;

		/// <summary>
		/// "Comp.no."
		/// </summary>
		public const int CoNo = 1;

		/// <summary>
		/// "Pers.Group"
		/// </summary>
		public const int PeGrp = 2;

		/// <summary>
		/// "Pers.no."
		/// </summary>
		public const int PeNo = 3;

		/// <summary>
		/// "Promotion Process"
		/// </summary>
		public const int Accounts = 4;

		/// <summary>
		/// "Promotion Proces Status"
		/// </summary>
		public const int StatNo = 5;

		/// <summary>
		/// "Seq.No"
		/// </summary>
		public const int SeqNo = 6;

		/// <summary>
		/// "Reminder status"
		/// </summary>
		public const int ReminderStatus = 7;

		/// <summary>
		/// "Remind Block"
		/// </summary>
		public const int ReminderLock = 8;

		/// <summary>
		/// "Last reminder"
		/// </summary>
		public const int LastReminder = 9;

		/// <summary>
		/// "Remind addr."
		/// </summary>
		public const int ReminderRecipient = 10;

		/// <summary>
		/// "Remind&nl;remark"
		/// </summary>
		public const int ReminderNote = 11;

		/// <summary>
		/// "Document2"
		/// </summary>
		public const int Document1 = 12;

		/// <summary>
		/// "Document3"
		/// </summary>
		public const int Document2 = 13;

		/// <summary>
		/// "Matchup Status"
		/// </summary>
		public const int MatchupStatus = 14;

		/// <summary>
		/// "Match. Date"
		/// </summary>
		public const int MatchupDate = 15;

		/// <summary>
		/// "Match. time"
		/// </summary>
		public const int MatchupTime = 16;

		/// <summary>
		/// "Match. mode"
		/// </summary>
		public const int MatchupMode = 17;

		/// <summary>
		/// "Free Catalog 1"
		/// </summary>
		public const int FreeK1 = 18;

		/// <summary>
		/// "Free Catalog 2"
		/// </summary>
		public const int FreeK2 = 19;

		/// <summary>
		/// "Free Catalog 3"
		/// </summary>
		public const int FreeK3 = 20;

		/// <summary>
		/// "Free Catalog 4"
		/// </summary>
		public const int FreeK4 = 21;

		/// <summary>
		/// "Free Catalog 5"
		/// </summary>
		public const int FreeK5 = 22;

		/// <summary>
		/// "Free Catalog 6"
		/// </summary>
		public const int FreeK6 = 23;

		/// <summary>
		/// "Free Catalog 7"
		/// </summary>
		public const int FreeK7 = 24;

		/// <summary>
		/// "Free Catalog 8"
		/// </summary>
		public const int FreeK8 = 25;

		/// <summary>
		/// "Free Catalog 9"
		/// </summary>
		public const int FreeK9 = 26;

		/// <summary>
		/// "Free Catalog 10"
		/// </summary>
		public const int FreeK10 = 27;

		/// <summary>
		/// "Free Text 1"
		/// </summary>
		public const int FreeC1 = 28;

		/// <summary>
		/// "Free Text 2"
		/// </summary>
		public const int FreeC2 = 29;

		/// <summary>
		/// "Free Text 3"
		/// </summary>
		public const int FreeC3 = 30;

		/// <summary>
		/// "Free Text 4"
		/// </summary>
		public const int FreeC4 = 31;

		/// <summary>
		/// "Free Text 5"
		/// </summary>
		public const int FreeC5 = 32;

		/// <summary>
		/// "Free Text 6"
		/// </summary>
		public const int FreeC6 = 33;

		/// <summary>
		/// "Free Text 7"
		/// </summary>
		public const int FreeC7 = 34;

		/// <summary>
		/// "Free Text 8"
		/// </summary>
		public const int FreeC8 = 35;

		/// <summary>
		/// "Free Text 9"
		/// </summary>
		public const int FreeC9 = 36;

		/// <summary>
		/// "Free Text 10"
		/// </summary>
		public const int FreeC10 = 37;

		/// <summary>
		/// "Free Number 1"
		/// </summary>
		public const int FreeN1 = 38;

		/// <summary>
		/// "Free Number 2"
		/// </summary>
		public const int FreeN2 = 39;

		/// <summary>
		/// "Free Number 3"
		/// </summary>
		public const int FreeN3 = 40;

		/// <summary>
		/// "Free Number 4"
		/// </summary>
		public const int FreeN4 = 41;

		/// <summary>
		/// "Free Number 5"
		/// </summary>
		public const int FreeN5 = 42;

		/// <summary>
		/// "Free Number 6"
		/// </summary>
		public const int FreeN6 = 43;

		/// <summary>
		/// "Free Number 7"
		/// </summary>
		public const int FreeN7 = 44;

		/// <summary>
		/// "Free Number 8"
		/// </summary>
		public const int FreeN8 = 45;

		/// <summary>
		/// "Free Number 9"
		/// </summary>
		public const int FreeN9 = 46;

		/// <summary>
		/// "Free Number 10"
		/// </summary>
		public const int FreeN10 = 47;

		/// <summary>
		/// "Free Date 1"
		/// </summary>
		public const int FreeD1 = 48;

		/// <summary>
		/// "Free Date 2"
		/// </summary>
		public const int FreeD2 = 49;

		/// <summary>
		/// "Free Date 3"
		/// </summary>
		public const int FreeD3 = 50;

		/// <summary>
		/// "Free Date 4"
		/// </summary>
		public const int FreeD4 = 51;

		/// <summary>
		/// "Free Date 5"
		/// </summary>
		public const int FreeD5 = 52;

		/// <summary>
		/// "Free Date 6"
		/// </summary>
		public const int FreeD6 = 53;

		/// <summary>
		/// "Free Date 7"
		/// </summary>
		public const int FreeD7 = 54;

		/// <summary>
		/// "Free Date 8"
		/// </summary>
		public const int FreeD8 = 55;

		/// <summary>
		/// "Free Date 9"
		/// </summary>
		public const int FreeD9 = 56;

		/// <summary>
		/// "Free Date 10"
		/// </summary>
		public const int FreeD10 = 57;

		/// <summary>
		/// "Free Switch 1"
		/// </summary>
		public const int FreeL1 = 58;

		/// <summary>
		/// "Free Switch 2"
		/// </summary>
		public const int FreeL2 = 59;

		/// <summary>
		/// "Free Switch 3"
		/// </summary>
		public const int FreeL3 = 60;

		/// <summary>
		/// "Free Switch 4"
		/// </summary>
		public const int FreeL4 = 61;

		/// <summary>
		/// "Free Switch 5"
		/// </summary>
		public const int FreeL5 = 62;

		/// <summary>
		/// "Free Switch 6"
		/// </summary>
		public const int FreeL6 = 63;

		/// <summary>
		/// "Free Switch 7"
		/// </summary>
		public const int FreeL7 = 64;

		/// <summary>
		/// "Free Switch 8"
		/// </summary>
		public const int FreeL8 = 65;

		/// <summary>
		/// "Free Switch 9"
		/// </summary>
		public const int FreeL9 = 66;

		/// <summary>
		/// "Free Switch 10"
		/// </summary>
		public const int FreeL10 = 67;

		/// <summary>
		/// "Free decimal  place 1"
		/// </summary>
		public const int FreeDec1 = 68;

		/// <summary>
		/// "Free decimal  place 2"
		/// </summary>
		public const int FreeDec2 = 69;

		/// <summary>
		/// "Free decimal  place 3"
		/// </summary>
		public const int FreeDec3 = 70;

		/// <summary>
		/// "Free decimal  place 4"
		/// </summary>
		public const int FreeDec4 = 71;

		/// <summary>
		/// "Free decimal  place 5"
		/// </summary>
		public const int FreeDec5 = 72;

		/// <summary>
		/// "Free decimal  place 6"
		/// </summary>
		public const int FreeDec6 = 73;

		/// <summary>
		/// "Free decimal  place 7"
		/// </summary>
		public const int FreeDec7 = 74;

		/// <summary>
		/// "Free decimal  place 8"
		/// </summary>
		public const int FreeDec8 = 75;

		/// <summary>
		/// "Free decimal  place 9"
		/// </summary>
		public const int FreeDec9 = 76;

		/// <summary>
		/// "Free decimal  place 10"
		/// </summary>
		public const int FreeDec10 = 77;

		/// <summary>
		/// "New"
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// "Upd"
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// "DelCd"
		/// </summary>
		public const int DelCd = 4013;

		/// <summary>
		/// "Astnr"
		/// </summary>
		public const int Astnr = 4012;

		/// <summary>
		/// "CmCd"
		/// </summary>
		public const int CmCd = 4014;

		/// <summary>
		/// "New"
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// "Upd"
		/// </summary>
		public const int UpdTime = 4016;
        /*$GeneratedEnd$*/
    }
}
