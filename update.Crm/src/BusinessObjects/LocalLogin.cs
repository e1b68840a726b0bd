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
    /// The business object LocalLogin. It represents the info area "LocalLogin" and contains the information about the info area fields.
    /// </summary>
    [BusinessObject("ES")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    public class LocalLogin : BusinessObjectBase
    {
        /// <summary>
        /// Creates an empty instance of business object type "LocalLogin" with default ERM and an initial empty record.
        /// </summary>
        public LocalLogin()
            : base(BusinessObjectTools.GetInfoAreaService("ES")) { }

        /// <summary>
        /// Creates an instance of business object type "LocalLogin" and an initial empty record. Remark: This constructor can't be used in online solutions like "Classic.ASPNET" or "Web.API". The service locator "IServiceLocator" can't get resolved at this point.
        /// </summary>
        /// <param name="services">The service locator.</param>
        public LocalLogin(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "ES"), (String)null) { }

        /// <summary>
        /// Creates an instance of business object type "LocalLogin" with default ERM and the record of given record id.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="recordId">The record id of the record to be loaded. An empty string can't be used to create an empty record in the default ERM, which is "CUSTOMER". Use here either the no-parameter constructor "LocalLogin()" or specify the ERM in the constructor below ("LocalLogin(IInfoAreaService infoArea, String recordId)") to create an empty record.</param>
        public LocalLogin(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "ES"), recordId) { }

        /// <summary>
        /// Creates an instance of business object type "LocalLogin" and an initial empty record. Optionally you can specify the defaults to be used as the initial record values.
        /// </summary>
        /// <param name="infoArea">The info area service.</param>
        /// <param name="defaultsName">The name of the pre-defined record values to be used as the initial record values. If not specified, the pre-defined record values named "DEFAULTS" will be used if available.</param>
        public LocalLogin(IInfoAreaService infoArea, String defaultsName = null)
            : base(infoArea, defaultsName) { }

        /// <summary>
        /// Creates an instance of business object type "LocalLogin" with the record of given record id.
        /// </summary>
        /// <param name="infoArea">The info area service.</param>
        /// <param name="recordId">The record id of the record to be loaded. An empty string can't be used to create an empty record in the default ERM, which is "CUSTOMER". Use here either the no-parameter constructor "LocalLogin()" or specify the ERM in the constructor below ("LocalLogin(IInfoAreaService infoArea, String recordId)") to create an empty record.</param>
        public LocalLogin(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId) { }

        /// <summary>
        /// Creates an instance of business object type "LocalLogin" with the given instance of type "IBusinessObject". If parameter "bo" is null, the constructor will throw an ArgumentNullException. If parameter "bo" is not an instance of type "LocalLogin", the constructor will throw an ArgumentException.
        /// </summary>
        /// <param name="bo">The business object instance.</param>
        public LocalLogin(IBusinessObject bo)
            : base(bo) { }

        /// <summary>
        /// Creates an instance of business object type "LocalLogin" with the same info area and an initial empty record.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new LocalLogin(InfoArea);
        }

        /// <summary>
        /// Gets or sets the value of info area field "RepID > Representative-no." (field id: "0", field type: "Numeric").
        /// </summary>
        public Int32 RepID
        {
            get { return this.GetInt32(0, 0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Rep > Representative" (field id: "1", field type: "VarChar").
        /// </summary>
        public String Rep
        {
            get { return Get(1); }
            set { Set(1, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "StatNo > Logout" (field id: "2", field type: "Numeric").
        /// </summary>
        public Int16 StatNo
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "StatName > Logout applies to all tables" (field id: "3", field type: "VarChar").
        /// </summary>
        public String StatName
        {
            get { return Get(3); }
            set { Set(3, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "NoSelTable > Totals for entire system" (field id: "4", field type: "Boolean").
        /// </summary>
        public Boolean NoSelTable
        {
            get { return this.GetBoolean(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "TemplateStatNo > Template logout" (field id: "5", field type: "Numeric").
        /// </summary>
        public Int16 TemplateStatNo
        {
            get { return this.GetInt16(5); }
            set { this.Set(5, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "TemplateStatName > Template logout applies to all tables" (field id: "6", field type: "VarChar").
        /// </summary>
        public String TemplateStatName
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "GlobalPassword > Use global password for all login names" (field id: "7", field type: "Boolean").
        /// </summary>
        public Boolean GlobalPassword
        {
            get { return this.GetBoolean(7); }
            set { this.Set(7, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "DeleteLogin" (field id: "8", field type: "Boolean").
        /// </summary>
        public Boolean DeleteLogin
        {
            get { return this.GetBoolean(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Name > User" (field id: "9", field type: "VarChar").
        /// </summary>
        public String Name
        {
            get { return Get(9); }
            set { Set(9, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PasswordLong > Password" (field id: "10", field type: "VarChar").
        /// </summary>
        public String PasswordLong
        {
            get { return Get(10); }
            set { Set(10, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Domain > Domain" (field id: "11", field type: "VarChar").
        /// </summary>
        public String Domain
        {
            get { return Get(11); }
            set { Set(11, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Windowsusername > Windowsusername" (field id: "12", field type: "VarChar").
        /// </summary>
        public String Windowsusername
        {
            get { return Get(12); }
            set { Set(12, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "AliasUser > Run actions under alias user" (field id: "13", field type: "VarChar").
        /// </summary>
        public String AliasUser
        {
            get { return Get(13); }
            set { Set(13, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "IgnorePWCheck > Ignore password and credential check" (field id: "14", field type: "Boolean").
        /// </summary>
        public Boolean IgnorePWCheck
        {
            get { return this.GetBoolean(14); }
            set { this.Set(14, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "FrqPWUpdateindays" (field id: "15", field type: "Numeric").
        /// </summary>
        public Int32 FrqPWUpdateindays
        {
            get { return this.GetInt32(15, 0); }
            set { this.Set(15, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PWUpdatenextlogin" (field id: "16", field type: "Boolean").
        /// </summary>
        public Boolean PWUpdatenextlogin
        {
            get { return this.GetBoolean(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Maxnooffailedloginattempts" (field id: "17", field type: "Numeric").
        /// </summary>
        public Int32 Maxnooffailedloginattempts
        {
            get { return this.GetInt32(17, 0); }
            set { this.Set(17, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoremaxnooffailedloginattempts" (field id: "18", field type: "Boolean").
        /// </summary>
        public Boolean Ignoremaxnooffailedloginattempts
        {
            get { return this.GetBoolean(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "LockWindowsmodules" (field id: "19", field type: "Boolean").
        /// </summary>
        public Boolean LockWindowsmodules
        {
            get { return this.GetBoolean(19); }
            set { this.Set(19, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "LockWebmodules" (field id: "20", field type: "Boolean").
        /// </summary>
        public Boolean LockWebmodules
        {
            get { return this.GetBoolean(20); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "NomultipleaccesstoWindowsmodules" (field id: "21", field type: "Boolean").
        /// </summary>
        public Boolean NomultipleaccesstoWindowsmodules
        {
            get { return this.GetBoolean(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "NomultipleaccesstoWebmodules" (field id: "22", field type: "Boolean").
        /// </summary>
        public Boolean NomultipleaccesstoWebmodules
        {
            get { return this.GetBoolean(22); }
            set { this.Set(22, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Processtracking" (field id: "23", field type: "Boolean").
        /// </summary>
        public Boolean Processtracking
        {
            get { return this.GetBoolean(23); }
            set { this.Set(23, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoresystemlock" (field id: "24", field type: "Boolean").
        /// </summary>
        public Boolean Ignoresystemlock
        {
            get { return this.GetBoolean(24); }
            set { this.Set(24, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoresystemlockdate" (field id: "25", field type: "Boolean").
        /// </summary>
        public Boolean Ignoresystemlockdate
        {
            get { return this.GetBoolean(25); }
            set { this.Set(25, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Ignoredailysystemlock" (field id: "26", field type: "Boolean").
        /// </summary>
        public Boolean Ignoredailysystemlock
        {
            get { return this.GetBoolean(26); }
            set { this.Set(26, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Configuration > Configuration" (field id: "27", field type: "Boolean").
        /// </summary>
        public Boolean Configuration
        {
            get { return this.GetBoolean(27); }
            set { this.Set(27, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Database > Database" (field id: "28", field type: "Boolean").
        /// </summary>
        public Boolean Database
        {
            get { return this.GetBoolean(28); }
            set { this.Set(28, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Rebuild" (field id: "29", field type: "Boolean").
        /// </summary>
        public Boolean Rebuild
        {
            get { return this.GetBoolean(29); }
            set { this.Set(29, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Rights > TD access rights administration" (field id: "30", field type: "Boolean").
        /// </summary>
        public Boolean Rights
        {
            get { return this.GetBoolean(30); }
            set { this.Set(30, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Service > Service" (field id: "31", field type: "Boolean").
        /// </summary>
        public Boolean Service
        {
            get { return this.GetBoolean(31); }
            set { this.Set(31, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Import > Import" (field id: "32", field type: "Boolean").
        /// </summary>
        public Boolean Import
        {
            get { return this.GetBoolean(32); }
            set { this.Set(32, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Export > Export" (field id: "33", field type: "Boolean").
        /// </summary>
        public Boolean Export
        {
            get { return this.GetBoolean(33); }
            set { this.Set(33, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Print > Print" (field id: "34", field type: "Boolean").
        /// </summary>
        public Boolean Print
        {
            get { return this.GetBoolean(34); }
            set { this.Set(34, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Communication > Communication" (field id: "35", field type: "Boolean").
        /// </summary>
        public Boolean Communication
        {
            get { return this.GetBoolean(35); }
            set { this.Set(35, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Analysis > Evaluation-/Search procedure" (field id: "36", field type: "Boolean").
        /// </summary>
        public Boolean Analysis
        {
            get { return this.GetBoolean(36); }
            set { this.Set(36, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "WEB > Web services" (field id: "37", field type: "Boolean").
        /// </summary>
        public Boolean WEB
        {
            get { return this.GetBoolean(37); }
            set { this.Set(37, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "XML > XML Import/Export" (field id: "38", field type: "Boolean").
        /// </summary>
        public Boolean XML
        {
            get { return this.GetBoolean(38); }
            set { this.Set(38, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Groupware > Groupware-application" (field id: "39", field type: "Boolean").
        /// </summary>
        public Boolean Groupware
        {
            get { return this.GetBoolean(39); }
            set { this.Set(39, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "TemplateManagement > Template management" (field id: "40", field type: "Boolean").
        /// </summary>
        public Boolean TemplateManagement
        {
            get { return this.GetBoolean(40); }
            set { this.Set(40, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "PDA > Handheld devices application" (field id: "41", field type: "Boolean").
        /// </summary>
        public Boolean PDA
        {
            get { return this.GetBoolean(41); }
            set { this.Set(41, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Phone > SPlus Phone Assistant" (field id: "42", field type: "Boolean").
        /// </summary>
        public Boolean Phone
        {
            get { return this.GetBoolean(42); }
            set { this.Set(42, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "VOICE > SPlus Voice Mailer" (field id: "43", field type: "Boolean").
        /// </summary>
        public Boolean VOICE
        {
            get { return this.GetBoolean(43); }
            set { this.Set(43, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "WebServices > Textmessage-Web service" (field id: "44", field type: "Boolean").
        /// </summary>
        public Boolean WebServices
        {
            get { return this.GetBoolean(44); }
            set { this.Set(44, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Toolbar > Tool bar setup" (field id: "45", field type: "Boolean").
        /// </summary>
        public Boolean Toolbar
        {
            get { return this.GetBoolean(45); }
            set { this.Set(45, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Touch > Mobile application" (field id: "46", field type: "Boolean").
        /// </summary>
        public Boolean Touch
        {
            get { return this.GetBoolean(46); }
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
        /// Gets or sets the value of info area field "GroupwareConnector" (field id: "53", field type: "Boolean").
        /// </summary>
        public Boolean GroupwareConnector
        {
            get { return this.GetBoolean(53); }
            set { this.Set(53, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Analytics" (field id: "54", field type: "Boolean").
        /// </summary>
        public Boolean Analytics
        {
            get { return this.GetBoolean(54); }
            set { this.Set(54, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "Server" (field id: "55", field type: "Boolean").
        /// </summary>
        public Boolean Server
        {
            get { return this.GetBoolean(55); }
            set { this.Set(55, value); }
        }

        /// <summary>
        /// Gets or sets the value of info area field "MobileServices" (field id: "56", field type: "Boolean").
        /// </summary>
        public Boolean MobileServices
        {
            get { return this.GetBoolean(56); }
            set { this.Set(56, value); }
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
