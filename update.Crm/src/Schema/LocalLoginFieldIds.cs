namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area LocalLogin.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("ES")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class LocalLoginFieldIds
	{
		/// <summary>
		/// This is the field RepID
		/// </summary>
		public const int RepID = 0;

		/// <summary>
		/// This is the field Rep
		/// </summary>
		public const int Rep = 1;

		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public const int StatNo = 2;

		/// <summary>
		/// This is the field StatName
		/// </summary>
		public const int StatName = 3;

		/// <summary>
		/// This is the field NoSelTable
		/// </summary>
		public const int NoSelTable = 4;

		/// <summary>
		/// This is the field TemplateStatNo
		/// </summary>
		public const int TemplateStatNo = 5;

		/// <summary>
		/// This is the field TemplateStatName
		/// </summary>
		public const int TemplateStatName = 6;

		/// <summary>
		/// This is the field GlobalPassword
		/// </summary>
		public const int GlobalPassword = 7;

		/// <summary>
		/// This is the field DeleteLogin
		/// </summary>
		public const int DeleteLogin = 8;

		/// <summary>
		/// This is the field Name
		/// </summary>
		public const int Name = 9;

		/// <summary>
		/// This is the field PasswordLong
		/// </summary>
		public const int PasswordLong = 10;

		/// <summary>
		/// This is the field Domain
		/// </summary>
		public const int Domain = 11;

		/// <summary>
		/// This is the field Windowsusername
		/// </summary>
		public const int Windowsusername = 12;

		/// <summary>
		/// This is the field AliasUser
		/// </summary>
		public const int AliasUser = 13;

		/// <summary>
		/// This is the field IgnorePWCheck
		/// </summary>
		public const int IgnorePWCheck = 14;

		/// <summary>
		/// This is the field FrqPWUpdateindays
		/// </summary>
		public const int FrqPWUpdateindays = 15;

		/// <summary>
		/// This is the field PWUpdatenextlogin
		/// </summary>
		public const int PWUpdatenextlogin = 16;

		/// <summary>
		/// This is the field Maxnooffailedloginattempts
		/// </summary>
		public const int Maxnooffailedloginattempts = 17;

		/// <summary>
		/// This is the field Ignoremaxnooffailedloginattempts
		/// </summary>
		public const int Ignoremaxnooffailedloginattempts = 18;

		/// <summary>
		/// This is the field LockWindowsmodules
		/// </summary>
		public const int LockWindowsmodules = 19;

		/// <summary>
		/// This is the field LockWebmodules
		/// </summary>
		public const int LockWebmodules = 20;

		/// <summary>
		/// This is the field NomultipleaccesstoWindowsmodules
		/// </summary>
		public const int NomultipleaccesstoWindowsmodules = 21;

		/// <summary>
		/// This is the field NomultipleaccesstoWebmodules
		/// </summary>
		public const int NomultipleaccesstoWebmodules = 22;

		/// <summary>
		/// This is the field Processtracking
		/// </summary>
		public const int Processtracking = 23;

		/// <summary>
		/// This is the field Ignoresystemlock
		/// </summary>
		public const int Ignoresystemlock = 24;

		/// <summary>
		/// This is the field Ignoresystemlockdate
		/// </summary>
		public const int Ignoresystemlockdate = 25;

		/// <summary>
		/// This is the field Ignoredailysystemlock
		/// </summary>
		public const int Ignoredailysystemlock = 26;

		/// <summary>
		/// This is the field Configuration
		/// </summary>
		public const int Configuration = 27;

		/// <summary>
		/// This is the field Database
		/// </summary>
		public const int Database = 28;

		/// <summary>
		/// This is the field Rebuild
		/// </summary>
		public const int Rebuild = 29;

		/// <summary>
		/// This is the field Rights
		/// </summary>
		public const int Rights = 30;

		/// <summary>
		/// This is the field Service
		/// </summary>
		public const int Service = 31;

		/// <summary>
		/// This is the field Import
		/// </summary>
		public const int Import = 32;

		/// <summary>
		/// This is the field Export
		/// </summary>
		public const int Export = 33;

		/// <summary>
		/// This is the field Print
		/// </summary>
		public const int Print = 34;

		/// <summary>
		/// This is the field Communication
		/// </summary>
		public const int Communication = 35;

		/// <summary>
		/// This is the field Analysis
		/// </summary>
		public const int Analysis = 36;

		/// <summary>
		/// This is the field WEB
		/// </summary>
		public const int WEB = 37;

		/// <summary>
		/// This is the field XML
		/// </summary>
		public const int XML = 38;

		/// <summary>
		/// This is the field Groupware
		/// </summary>
		public const int Groupware = 39;

		/// <summary>
		/// This is the field TemplateManagement
		/// </summary>
		public const int TemplateManagement = 40;

		/// <summary>
		/// This is the field PDA
		/// </summary>
		public const int PDA = 41;

		/// <summary>
		/// This is the field Phone
		/// </summary>
		public const int Phone = 42;

		/// <summary>
		/// This is the field VOICE
		/// </summary>
		public const int VOICE = 43;

		/// <summary>
		/// This is the field WebServices
		/// </summary>
		public const int WebServices = 44;

		/// <summary>
		/// This is the field Toolbar
		/// </summary>
		public const int Toolbar = 45;

		/// <summary>
		/// This is the field Touch
		/// </summary>
		public const int Touch = 46;

		/// <summary>
		/// This is the field PasswordHash
		/// </summary>
		public const int PasswordHash = 47;

		/// <summary>
		/// This is the field New
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// This is the field Upd
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// This is the field DelCd
		/// </summary>
		public const int DelCd = 4013;

		/// <summary>
		/// This is the field Astnr
		/// </summary>
		public const int Astnr = 4012;

		/// <summary>
		/// This is the field CmCd
		/// </summary>
		public const int CmCd = 4014;

		/// <summary>
		/// This is the field GroupwareConnector
		/// </summary>
		public const int GroupwareConnector = 53;

		/// <summary>
		/// This is the field Analytics
		/// </summary>
		public const int Analytics = 54;

		/// <summary>
		/// This is the field Server
		/// </summary>
		public const int Server = 55;

		/// <summary>
		/// This is the field MobileServices
		/// </summary>
		public const int MobileServices = 56;

		/// <summary>
		/// This is the field NewTime
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// This is the field UpdTime
		/// </summary>
		public const int UpdTime = 4016;
	}
}
