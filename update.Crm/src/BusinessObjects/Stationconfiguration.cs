using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("T0")]
    public class Stationconfiguration : BusinessObjectBase
    {
		public Stationconfiguration()
            : base(BusinessObjectTools.GetInfoAreaService("T0"))
        {}

        public Stationconfiguration(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "T0"))
        {
        }

        public Stationconfiguration(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "T0"), recordId)
        {
        }

        public Stationconfiguration(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Stationconfiguration(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Stationconfiguration(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
            : base(bo)
        {
        }

        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Stationconfiguration(InfoArea);
        }

        public Int16 StatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }
        public bool Requestsystemlock
        {
            get { return this.GetBoolean(1); }
            set { this.Set(1, value); }
        }
        public string Text
        {
            get { return Get(2); }
            set { Set(2, value); }
        }
        public DateTime Systemlockdate
        {
            get { return this.GetDate(3); }
            set { this.Set(3, value); }
        }
        public TimeSpan Systemlockstart
        {
            get { return this.GetTime(4); }
            set { this.Set(4, value); }
        }
        public TimeSpan Systemlockend
        {
            get { return this.GetTime(5); }
            set { this.Set(5, value); }
        }
        public string Datemessage
        {
            get { return Get(6); }
            set { Set(6, value); }
        }
        public bool Dailysystemlock
        {
            get { return this.GetBoolean(7); }
            set { this.Set(7, value); }
        }
        public bool SystemlockMonday
        {
            get { return this.GetBoolean(8); }
            set { this.Set(8, value); }
        }
        public bool SystemlockTuesday
        {
            get { return this.GetBoolean(9); }
            set { this.Set(9, value); }
        }
        public bool SystemlockWednesday
        {
            get { return this.GetBoolean(10); }
            set { this.Set(10, value); }
        }
        public bool SystemlockThursday
        {
            get { return this.GetBoolean(11); }
            set { this.Set(11, value); }
        }
        public bool SystemlockFriday
        {
            get { return this.GetBoolean(12); }
            set { this.Set(12, value); }
        }
        public bool SystemlockSaturday
        {
            get { return this.GetBoolean(13); }
            set { this.Set(13, value); }
        }
        public bool SystemlockSunday
        {
            get { return this.GetBoolean(14); }
            set { this.Set(14, value); }
        }
        public TimeSpan Dailysystemlockfrom
        {
            get { return this.GetTime(15); }
            set { this.Set(15, value); }
        }
        public TimeSpan Dailysystemlockto
        {
            get { return this.GetTime(16); }
            set { this.Set(16, value); }
        }
        public string Dailymessage
        {
            get { return Get(17); }
            set { Set(17, value); }
        }
        public bool Sessiontracking
        {
            get { return this.GetBoolean(18); }
            set { this.Set(18, value); }
        }
        public bool Processtracking
        {
            get { return this.GetBoolean(19); }
            set { this.Set(19, value); }
        }
        public bool SessiontrackingWeb
        {
            get { return this.GetBoolean(20); }
            set { this.Set(20, value); }
        }
        public bool ProcesstrackingWeb
        {
            get { return this.GetBoolean(21); }
            set { this.Set(21, value); }
        }
        public bool WindowsTrace
        {
            get { return this.GetBoolean(22); }
            set { this.Set(22, value); }
        }
        public bool WebTrace
        {
            get { return this.GetBoolean(23); }
            set { this.Set(23, value); }
        }
        public Int32 Catrefreshfrq
        {
            get { return this.GetInt32(24); }
            set { this.Set(24, value); }
        }
        public Int32 Formatrefreshfrq
        {
            get { return this.GetInt32(25); }
            set { this.Set(25, value); }
        }
        public Int32 Stationtrackingfrq
        {
            get { return this.GetInt32(26); }
            set { this.Set(26, value); }
        }
        public Int32 Usertrackingfrq
        {
            get { return this.GetInt32(27); }
            set { this.Set(27, value); }
        }
        public Int32 UsertrackingfrqWeb
        {
            get { return this.GetInt32(28); }
            set { this.Set(28, value); }
        }
        public DateTime Lastsystemcheck
        {
            get { return this.GetDate(29); }
            set { this.Set(29, value); }
        }
        public string Domain
        {
            get { return Get(30); }
            set { Set(30, value); }
        }
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }
        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }
        public Int16 FrqPWUpdateindays
        {
            get { return this.GetInt16(36); }
            set { this.Set(36, value); }
        }
        public Int16 MinimumPWLength
        {
            get { return this.GetInt16(37); }
            set { this.Set(37, value); }
        }
        public bool PWmustcontaindigits
        {
            get { return this.GetBoolean(38); }
            set { this.Set(38, value); }
        }
        public bool PWmustcontainletters
        {
            get { return this.GetBoolean(39); }
            set { this.Set(39, value); }
        }
        public bool PWmustnotcontainusername
        {
            get { return this.GetBoolean(40); }
            set { this.Set(40, value); }
        }
        public string CompanyName
        {
            get { return Get(41); }
            set { Set(41, value); }
        }
        public Int32 Maxnooffailedloginattempts
        {
            get { return this.GetInt32(42); }
            set { this.Set(42, value); }
        }
        public bool TrackingLoginAttempts
        {
            get { return this.GetBoolean(43); }
            set { this.Set(43, value); }
        }
        public bool ExponentialBlocking
        {
            get { return this.GetBoolean(44); }
            set { this.Set(44, value); }
        }
        public bool MaxBlocking
        {
            get { return this.GetBoolean(45); }
            set { this.Set(45, value); }
        }
        public bool IPBlocking
        {
            get { return this.GetBoolean(46); }
            set { this.Set(46, value); }
        }
        public Int32 PasswordsRemembered
        {
            get { return this.GetInt32(47); }
            set { this.Set(47, value); }
        }
        public bool PasswordMustContainUpperAndLowerCase
        {
            get { return this.GetBoolean(48); }
            set { this.Set(48, value); }
        }
        public bool UsePasswordBlacklist
        {
            get { return this.GetBoolean(49); }
            set { this.Set(49, value); }
        }
        public Int32 PasswordCycleLength
        {
            get { return this.GetInt32(50); }
            set { this.Set(50, value); }
        }
        public bool ComputeRepRef
        {
            get { return this.GetBoolean(51); }
            set { this.Set(51, value); }
        }
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
