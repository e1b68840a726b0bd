using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("KP", Vertical = VerticalType.Bb)]
	public static class PersonFieldIds
	{
		public const int Qualification = 1;
		public const int JobTitle = 5;

		public static int Function;
		[FieldId("KP", "E-mailPriv")]
		public static int EmailPriv;
		public static int Interests;
		public const int Titlelong = 53;
		public const int Qualificationlong = 54;
		public const int LastContact = 57;
		public const int SatisfLevel = 58;
		public static int Lock;
		public const int LvDatefr = 73;
		public const int LvDateto = 74;
		public const int LtDatefr = 75;
		public const int LtDateto = 76;
		public const int Salutation2 = 84;
		public const int State = 85;

		public static int FreeP1;
		public static int FreeP2;
		public static int FreeP3;
		public const int HomeZip = 98;
		public const int HomeCity = 99;
		public const int HomeStreet = 100;
		public const int HomeState = 101;
		public const int HomeEmail = 102;
		public const int MergeCoGr = 103;
		public static int MergeCoNo;
		public const int MergePeGr = 105;
		public static int MergePeNo;
		public const int TelExt = 107;
		public const int FaxExtension = 108;
		public static int Document1;
		public static int Document2;
		public static int FreeL4;
		public static int FreeL5;
		public const int FreeL6 = 113;
		public const int FreeL7 = 114;
		public const int FreeL8 = 115;
		public static int MatchupStatus;
		public static int MatchupDate;
		public static int MatchupTime;
		public static int MatchupMode;
		public const int Rep3ID = 153;
		public const int Rep4ID = 154;
		public const int Rep3GrpID = 155;
		public const int Rep4GrpID = 156;
		public const int Rep3 = 157;
		public const int Rep4 = 158;
		public const int Rep3Grp = 159;
		public const int Rep4Grp = 160;
	}
}
