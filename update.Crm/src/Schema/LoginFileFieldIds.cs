namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area LoginFile.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("US")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class LoginFileFieldIds
	{
		/// <summary>
		/// This is the field No
		/// </summary>
		public const int No = 0;

		/// <summary>
		/// This is the field Name
		/// </summary>
		public const int Name = 1;

		/// <summary>
		/// This is the field Password
		/// </summary>
		public const int Password = 2;

		/// <summary>
		/// This is the field DeactivatePassword
		/// </summary>
		public const int DeactivatePassword = 3;

		/// <summary>
		/// This is the field Configuration
		/// </summary>
		public const int Configuration = 4;

		/// <summary>
		/// This is the field Database
		/// </summary>
		public const int Database = 5;

		/// <summary>
		/// This is the field Rebuild
		/// </summary>
		public const int Rebuild = 6;

		/// <summary>
		/// This is the field Rights
		/// </summary>
		public const int Rights = 7;

		/// <summary>
		/// This is the field Import
		/// </summary>
		public const int Import = 8;

		/// <summary>
		/// This is the field Print
		/// </summary>
		public const int Print = 9;

		/// <summary>
		/// This is the field Export
		/// </summary>
		public const int Export = 10;

		/// <summary>
		/// This is the field Service
		/// </summary>
		public const int Service = 11;

		/// <summary>
		/// This is the field Communication
		/// </summary>
		public const int Communication = 12;

		/// <summary>
		/// This is the field Analysis
		/// </summary>
		public const int Analysis = 13;

		/// <summary>
		/// This is the field New
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// This is the field Upd
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// This is the field LockWindowsmodules
		/// </summary>
		public const int LockWindowsmodules = 16;

		/// <summary>
		/// This is the field LockWebmodules
		/// </summary>
		public const int LockWebmodules = 17;

		/// <summary>
		/// This is the field NomultipleaccesstoWindowsmodules
		/// </summary>
		public const int NomultipleaccesstoWindowsmodules = 18;

		/// <summary>
		/// This is the field NomultipleaccesstoWebmodules
		/// </summary>
		public const int NomultipleaccesstoWebmodules = 19;

		/// <summary>
		/// This is the field Processtracking
		/// </summary>
		public const int Processtracking = 20;

		/// <summary>
		/// This is the field Ignoresystemlock
		/// </summary>
		public const int Ignoresystemlock = 21;

		/// <summary>
		/// This is the field Ignoresystemlockdate
		/// </summary>
		public const int Ignoresystemlockdate = 22;

		/// <summary>
		/// This is the field Ignoredailysystemlock
		/// </summary>
		public const int Ignoredailysystemlock = 23;

		/// <summary>
		/// This is the field Domain
		/// </summary>
		public const int Domain = 24;

		/// <summary>
		/// This is the field Windowsusername
		/// </summary>
		public const int Windowsusername = 25;

		/// <summary>
		/// This is the field WEB
		/// </summary>
		public const int WEB = 26;

		/// <summary>
		/// This is the field XML
		/// </summary>
		public const int XML = 27;

		/// <summary>
		/// This is the field Groupware
		/// </summary>
		public const int Groupware = 28;

		/// <summary>
		/// This is the field TemplateManagement
		/// </summary>
		public const int TemplateManagement = 29;

		/// <summary>
		/// This is the field PDA
		/// </summary>
		public const int PDA = 30;

		/// <summary>
		/// This is the field Phone
		/// </summary>
		public const int Phone = 31;

		/// <summary>
		/// This is the field VOICE
		/// </summary>
		public const int VOICE = 32;

		/// <summary>
		/// This is the field DateoflastPWUpdate
		/// </summary>
		public const int DateoflastPWUpdate = 33;

		/// <summary>
		/// This is the field FrqPWUpdateindays
		/// </summary>
		public const int FrqPWUpdateindays = 34;

		/// <summary>
		/// This is the field PWUpdatenextlogin
		/// </summary>
		public const int PWUpdatenextlogin = 35;

		/// <summary>
		/// This is the field IgnorePWCheck
		/// </summary>
		public const int IgnorePWCheck = 36;

		/// <summary>
		/// This is the field AliasUser
		/// </summary>
		public const int AliasUser = 37;

		/// <summary>
		/// This is the field PasswordLong
		/// </summary>
		public const int PasswordLong = 38;

		/// <summary>
		/// This is the field Nooffailedloginattempts
		/// </summary>
		public const int Nooffailedloginattempts = 39;

		/// <summary>
		/// This is the field Maxnooffailedloginattempts
		/// </summary>
		public const int Maxnooffailedloginattempts = 40;

		/// <summary>
		/// This is the field Ignoremaxnooffailedloginattempts
		/// </summary>
		public const int Ignoremaxnooffailedloginattempts = 41;

		/// <summary>
		/// This is the field DateOpen
		/// </summary>
		public const int DateOpen = 42;

		/// <summary>
		/// This is the field TimeOpen
		/// </summary>
		public const int TimeOpen = 43;

		/// <summary>
		/// This is the field Blob
		/// </summary>
		public const int Blob = 44;

		/// <summary>
		/// This is the field PasswordHistory
		/// </summary>
		public const int PasswordHistory = 45;

		/// <summary>
		/// This is the field PasswordsRemembered
		/// </summary>
		public const int PasswordsRemembered = 46;

		/// <summary>
		/// This is the field PasswordHash
		/// </summary>
		public const int PasswordHash = 47;

		/// <summary>
		/// This is the field WebServices
		/// </summary>
		public const int WebServices = 48;

		/// <summary>
		/// This is the field Toolbar
		/// </summary>
		public const int Toolbar = 49;

		/// <summary>
		/// This is the field Touch
		/// </summary>
		public const int Touch = 50;

		/// <summary>
		/// This is the field GroupwareConnector
		/// </summary>
		public const int GroupwareConnector = 51;

		/// <summary>
		/// This is the field Analytics
		/// </summary>
		public const int Analytics = 52;

		/// <summary>
		/// This is the field Server
		/// </summary>
		public const int Server = 53;

		/// <summary>
		/// This is the field MobileServices
		/// </summary>
		public const int MobileServices = 54;

		/// <summary>
		/// This is the field GuidForLauncher
		/// </summary>
		public const int GuidForLauncher = 55;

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
		/// This is the field NewTime
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// This is the field UpdTime
		/// </summary>
		public const int UpdTime = 4016;
	}
}
