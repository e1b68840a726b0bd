using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// The business object LoginFile. It represents the info area "LoginFile" and contains the information about the info area fields.
    /// </summary>
    [BusinessObject("US")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    public class LoginFile : BusinessObjectBase
    {
        /// <summary>
        /// Creates an empty instance of business object type "LoginFile" with default ERM and an initial empty record.
        /// </summary>
        public LoginFile()
            : base(BusinessObjectTools.GetInfoAreaService("US")) { }

        /// <summary>
        /// Creates an instance of business object type "LoginFile" and an initial empty record. Remark: This constructor can't be used in online solutions like "Classic.ASPNET" or "Web.API". The service locator "IServiceLocator" can't get resolved at this point.
        /// </summary>
        /// <param name="services">The service locator.</param>
        public LoginFile(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "US"), (String)null) { }

        /// <summary>
        /// Creates an instance of business object type "LoginFile" with default ERM and the record of given record id.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="recordId">The record id of the record to be loaded. An empty string can't be used to create an empty record in the default ERM, which is "CUSTOMER". Use here either the no-parameter constructor "LoginFile()" or specify the ERM in the constructor below ("LoginFile(IInfoAreaService infoArea, String recordId)") to create an empty record.</param>
        public LoginFile(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "US"), recordId) { }

        /// <summary>
        /// Creates an instance of business object type "LoginFile" and an initial empty record. Optionally you can specify the defaults to be used as the initial record values.
        /// </summary>
        /// <param name="infoArea">The info area service.</param>
        /// <param name="defaultsName">The name of the pre-defined record values to be used as the initial record values. If not specified, the pre-defined record values named "DEFAULTS" will be used if available.</param>
        public LoginFile(IInfoAreaService infoArea, String defaultsName = null)
            : base(infoArea, defaultsName) { }

        /// <summary>
        /// Creates an instance of business object type "LoginFile" with the record of given record id.
        /// </summary>
        /// <param name="infoArea">The info area service.</param>
        /// <param name="recordId">The record id of the record to be loaded. An empty string can't be used to create an empty record in the default ERM, which is "CUSTOMER". Use here either the no-parameter constructor "LoginFile()" or specify the ERM in the constructor below ("LoginFile(IInfoAreaService infoArea, String recordId)") to create an empty record.</param>
        public LoginFile(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId) { }

        /// <summary>
        /// Creates an instance of business object type "LoginFile" with the given instance of type "IBusinessObject". If parameter "bo" is null, the constructor will throw an ArgumentNullException. If parameter "bo" is not an instance of type "LoginFile", the constructor will throw an ArgumentException.
        /// </summary>
        /// <param name="bo">The business object instance.</param>
        public LoginFile(IBusinessObject bo)
            : base(bo) { }

        /// <summary>
        /// Creates an instance of business object type "LoginFile" with the same info area and an initial empty record.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new LoginFile(InfoArea);
        }

        /// <summary>
        /// Gets or sets the value of info area field "No > No" (field id: "0", field type: "Numeric").
        /// </summary>
        public Int32 No
        {
            get { return this.GetInt32(0, 0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Name > Login name" (field id: "1", field type: "VarChar").
        /// </summary>
        public String Name
        {
            get { return Get(1); }
            set { Set(1, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Password > Password" (field id: "2", field type: "VarChar").
        /// </summary>
        public String Password
        {
            get { return Get(2); }
            set { Set(2, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "DeactivatePassword > Disable password authentication" (field id: "3", field type: "VarChar").
        /// </summary>
        public String DeactivatePassword
        {
            get { return Get(3); }
            set { Set(3, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Configuration > Configuration" (field id: "4", field type: "VarChar").
        /// </summary>
        public String Configuration
        {
            get { return Get(4); }
            set { Set(4, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Database > Database" (field id: "5", field type: "VarChar").
        /// </summary>
        public String Database
        {
            get { return Get(5); }
            set { Set(5, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Rebuild" (field id: "6", field type: "VarChar").
        /// </summary>
        public String Rebuild
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Rights > TD access rights administration" (field id: "7", field type: "VarChar").
        /// </summary>
        public String Rights
        {
            get { return Get(7); }
            set { Set(7, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Import > Import" (field id: "8", field type: "VarChar").
        /// </summary>
        public String Import
        {
            get { return Get(8); }
            set { Set(8, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Print > Print" (field id: "9", field type: "VarChar").
        /// </summary>
        public String Print
        {
            get { return Get(9); }
            set { Set(9, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Export > Export" (field id: "10", field type: "VarChar").
        /// </summary>
        public String Export
        {
            get { return Get(10); }
            set { Set(10, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Service > Service" (field id: "11", field type: "VarChar").
        /// </summary>
        public String Service
        {
            get { return Get(11); }
            set { Set(11, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Communication > Communication" (field id: "12", field type: "VarChar").
        /// </summary>
        public String Communication
        {
            get { return Get(12); }
            set { Set(12, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Analysis > Evaluation-/Search procedure" (field id: "13", field type: "VarChar").
        /// </summary>
        public String Analysis
        {
            get { return Get(13); }
            set { Set(13, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "NEW > Created" (field id: "4010", field type: "Date").
        /// </summary>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "UPD > Changed" (field id: "4011", field type: "Date").
        /// </summary>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "LockWindowsmodules" (field id: "16", field type: "Boolean").
        /// </summary>
        public Boolean LockWindowsmodules
        {
            get { return this.GetBoolean(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "LockWebmodules" (field id: "17", field type: "Boolean").
        /// </summary>
        public Boolean LockWebmodules
        {
            get { return this.GetBoolean(17); }
            set { this.Set(17, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "NomultipleaccesstoWindowsmodules" (field id: "18", field type: "Boolean").
        /// </summary>
        public Boolean NomultipleaccesstoWindowsmodules
        {
            get { return this.GetBoolean(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "NomultipleaccesstoWebmodules" (field id: "19", field type: "Boolean").
        /// </summary>
        public Boolean NomultipleaccesstoWebmodules
        {
            get { return this.GetBoolean(19); }
            set { this.Set(19, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Processtracking" (field id: "20", field type: "Boolean").
        /// </summary>
        public Boolean Processtracking
        {
            get { return this.GetBoolean(20); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoresystemlock" (field id: "21", field type: "Boolean").
        /// </summary>
        public Boolean Ignoresystemlock
        {
            get { return this.GetBoolean(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoresystemlockdate" (field id: "22", field type: "Boolean").
        /// </summary>
        public Boolean Ignoresystemlockdate
        {
            get { return this.GetBoolean(22); }
            set { this.Set(22, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoredailysystemlock" (field id: "23", field type: "Boolean").
        /// </summary>
        public Boolean Ignoredailysystemlock
        {
            get { return this.GetBoolean(23); }
            set { this.Set(23, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Domain > Domain" (field id: "24", field type: "VarChar").
        /// </summary>
        public String Domain
        {
            get { return Get(24); }
            set { Set(24, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Windowsusername > Windowsusername" (field id: "25", field type: "VarChar").
        /// </summary>
        public String Windowsusername
        {
            get { return Get(25); }
            set { Set(25, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "WEB > Web services" (field id: "26", field type: "VarChar").
        /// </summary>
        public String WEB
        {
            get { return Get(26); }
            set { Set(26, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "XML > XML Import/Export" (field id: "27", field type: "VarChar").
        /// </summary>
        public String XML
        {
            get { return Get(27); }
            set { Set(27, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Groupware > Groupware-application" (field id: "28", field type: "VarChar").
        /// </summary>
        public String Groupware
        {
            get { return Get(28); }
            set { Set(28, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "TemplateManagement > Template management" (field id: "29", field type: "VarChar").
        /// </summary>
        public String TemplateManagement
        {
            get { return Get(29); }
            set { Set(29, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PDA > Handheld devices application" (field id: "30", field type: "VarChar").
        /// </summary>
        public String PDA
        {
            get { return Get(30); }
            set { Set(30, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Phone > SPlus Phone Assistant" (field id: "31", field type: "VarChar").
        /// </summary>
        public String Phone
        {
            get { return Get(31); }
            set { Set(31, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "VOICE > SPlus Voice Mailer" (field id: "32", field type: "VarChar").
        /// </summary>
        public String VOICE
        {
            get { return Get(32); }
            set { Set(32, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "DateoflastPWUpdate" (field id: "33", field type: "Date").
        /// </summary>
        public DateTime DateoflastPWUpdate
        {
            get { return this.GetDate(33); }
            set { this.Set(33, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "FrqPWUpdateindays" (field id: "34", field type: "Numeric").
        /// </summary>
        public Int16 FrqPWUpdateindays
        {
            get { return this.GetInt16(34); }
            set { this.Set(34, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PWUpdatenextlogin" (field id: "35", field type: "Boolean").
        /// </summary>
        public Boolean PWUpdatenextlogin
        {
            get { return this.GetBoolean(35); }
            set { this.Set(35, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "IgnorePWCheck" (field id: "36", field type: "Boolean").
        /// </summary>
        public Boolean IgnorePWCheck
        {
            get { return this.GetBoolean(36); }
            set { this.Set(36, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "AliasUser > Run actions under alias user" (field id: "37", field type: "VarChar").
        /// </summary>
        public String AliasUser
        {
            get { return Get(37); }
            set { Set(37, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PasswordLong > Password" (field id: "38", field type: "VarChar").
        /// </summary>
        public String PasswordLong
        {
            get { return Get(38); }
            set { Set(38, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Nooffailedloginattempts" (field id: "39", field type: "Numeric").
        /// </summary>
        public Int32 Nooffailedloginattempts
        {
            get { return this.GetInt32(39, 0); }
            set { this.Set(39, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Maxnooffailedloginattempts" (field id: "40", field type: "Numeric").
        /// </summary>
        public Int32 Maxnooffailedloginattempts
        {
            get { return this.GetInt32(40, 0); }
            set { this.Set(40, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoremaxnooffailedloginattempts" (field id: "41", field type: "Boolean").
        /// </summary>
        public Boolean Ignoremaxnooffailedloginattempts
        {
            get { return this.GetBoolean(41); }
            set { this.Set(41, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "DateOpen" (field id: "42", field type: "Date").
        /// </summary>
        public DateTime DateOpen
        {
            get { return this.GetDate(42); }
            set { this.Set(42, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "TimeOpen" (field id: "43", field type: "Numeric").
        /// </summary>
        public Int32 TimeOpen
        {
            get { return this.GetInt32(43, 0); }
            set { this.Set(43, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Blob" (field id: "44", field type: "Boolean").
        /// </summary>
        public Boolean Blob
        {
            get { return this.GetBoolean(44); }
            set { this.Set(44, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PasswordHistory" (field id: "45", field type: "VarChar").
        /// </summary>
        public String PasswordHistory
        {
            get { return Get(45); }
            set { Set(45, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PasswordsRemembered" (field id: "46", field type: "Numeric").
        /// </summary>
        public Int32 PasswordsRemembered
        {
            get { return this.GetInt32(46, 0); }
            set { this.Set(46, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PasswordHash > Password hash" (field id: "47", field type: "VarChar").
        /// </summary>
        public String PasswordHash
        {
            get { return Get(47); }
            set { Set(47, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "WebServices > Web service" (field id: "48", field type: "VarChar").
        /// </summary>
        public String WebServices
        {
            get { return Get(48); }
            set { Set(48, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Toolbar > Tool bar setup" (field id: "49", field type: "VarChar").
        /// </summary>
        public String Toolbar
        {
            get { return Get(49); }
            set { Set(49, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Touch > Mobile application" (field id: "50", field type: "VarChar").
        /// </summary>
        public String Touch
        {
            get { return Get(50); }
            set { Set(50, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "GroupwareConnector > Groupware connector" (field id: "51", field type: "VarChar").
        /// </summary>
        public String GroupwareConnector
        {
            get { return Get(51); }
            set { Set(51, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Analytics > Analytics" (field id: "52", field type: "VarChar").
        /// </summary>
        public String Analytics
        {
            get { return Get(52); }
            set { Set(52, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Server > Server applications" (field id: "53", field type: "VarChar").
        /// </summary>
        public String Server
        {
            get { return Get(53); }
            set { Set(53, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "MobileServices > Mobile application" (field id: "54", field type: "VarChar").
        /// </summary>
        public String MobileServices
        {
            get { return Get(54); }
            set { Set(54, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "DelCd > Created by" (field id: "4012", field type: "Numeric").
        /// </summary>
        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "DelCd > Record deleted" (field id: "4013", field type: "Boolean").
        /// </summary>
        public Boolean DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "CmCd > Changed by" (field id: "4014", field type: "Boolean").
        /// </summary>
        public Boolean CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "timeDelCd > Time created" (field id: "4015", field type: "Time").
        /// </summary>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "timeCmCd > Time changed" (field id: "4016", field type: "Time").
        /// </summary>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
