namespace update.Crm.BusinessObjects
{
    using update.Lib.Extensions;

    /// <summary>
    /// The business-object for the "ID" info-area.<br />
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObject("ID")]
    public class RepUser : update.Crm.BusinessObjects.BusinessObjectBase
    {
        /// <summary />
        public RepUser() : base(BusinessObjectTools.GetInfoAreaService("ID")) { }

        /// <summary />
        public RepUser(update.Lib.Contracts.Services.IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "ID")) { }

        /// <summary />
        public RepUser(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "ID"), recordId) { }

        /// <summary />
        public RepUser(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        /// <summary />
        public RepUser(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId) { }

        /// <summary />
        public RepUser(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo) { }

        /// <summary />
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance() { return new RepUser(InfoArea); }

        /// <summary />
        public int RepID
        {
            get { return this.GetInt32(0); }
            set { Set(0, value); }
        }

        /// <summary />
        public int RightsGrpID
        {
            get { return this.GetInt32(1); }
            set { Set(1, value); }
        }

        /// <summary />
        public int OrgGrpID
        {
            get { return this.GetInt32(2); }
            set { Set(2, value); }
        }

        /// <summary />
        public string Name
        {
            get { return this.Get(3); }
            set { this.Set(3, value); }
        }

        /// <summary />
        public short StatNo
        {
            get { return this.GetInt16(4); }
            set { Set(4, value); }
        }

        /// <summary />
        public bool StatAccRight
        {
            get { return this.GetBoolean(5); }
            set { Set(5, value); }
        }

        /// <summary />
        public bool GrpAccRight
        {
            get { return this.GetBoolean(6); }
            set { Set(6, value); }
        }

        /// <summary />
        public bool RepAccRight
        {
            get { return this.GetBoolean(7); }
            set { Set(7, value); }
        }

        /// <summary />
        public string AccessRight
        {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }

        /// <summary />
        public string Sex
        {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }

        /// <summary />
        public string Title
        {
            get { return this.Get(10); }
            set { this.Set(10, value); }
        }

        /// <summary />
        public string LastName
        {
            get { return this.Get(11); }
            set { this.Set(11, value); }
        }

        /// <summary />
        public string FirstName
        {
            get { return this.Get(12); }
            set { this.Set(12, value); }
        }

        /// <summary />
        public string Country
        {
            get { return this.Get(13); }
            set { this.Set(13, value); }
        }

        /// <summary />
        public string ZipCode
        {
            get { return this.Get(14); }
            set { this.Set(14, value); }
        }

        /// <summary />
        public string City
        {
            get { return this.Get(15); }
            set { this.Set(15, value); }
        }

        /// <summary />
        public string Street
        {
            get { return this.Get(16); }
            set { this.Set(16, value); }
        }

        /// <summary />
        public string CountryCode
        {
            get { return this.Get(17); }
            set { this.Set(17, value); }
        }

        /// <summary />
        public string AreaCode
        {
            get { return this.Get(18); }
            set { this.Set(18, value); }
        }

        /// <summary />
        public string Tel1
        {
            get { return this.Get(19); }
            set { this.Set(19, value); }
        }

        /// <summary />
        public string Tel2
        {
            get { return this.Get(20); }
            set { this.Set(20, value); }
        }

        /// <summary />
        public string Fax
        {
            get { return this.Get(21); }
            set { this.Set(21, value); }
        }

        /// <summary />
        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { Set(4010, value); }
        }

        /// <summary />
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { Set(4011, value); }
        }

        /// <summary />
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { Set(4013, value); }
        }

        /// <summary />
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { Set(4012, value); }
        }

        /// <summary />
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { Set(4014, value); }
        }

        /// <summary />
        [BusinessObjectField("E-mail1")]
        public string @Email1
        {
            get { return this.Get(27); }
            set { this.Set(27, value); }
        }

        /// <summary />
        public bool TMRep
        {
            get { return this.GetBoolean(28); }
            set { Set(28, value); }
        }

        /// <summary />
        public System.TimeSpan Mofromam
        {
            get { return this.GetTime(29); }
            set { Set(29, value); }
        }

        /// <summary />
        public System.TimeSpan Motoam
        {
            get { return this.GetTime(30); }
            set { Set(30, value); }
        }

        /// <summary />
        public System.TimeSpan Mofrompm
        {
            get { return this.GetTime(31); }
            set { Set(31, value); }
        }

        /// <summary />
        public System.TimeSpan Motopm
        {
            get { return this.GetTime(32); }
            set { Set(32, value); }
        }

        /// <summary />
        public System.TimeSpan Tufromam
        {
            get { return this.GetTime(33); }
            set { Set(33, value); }
        }

        /// <summary />
        public System.TimeSpan Tutoam
        {
            get { return this.GetTime(34); }
            set { Set(34, value); }
        }

        /// <summary />
        public System.TimeSpan Tufrompm
        {
            get { return this.GetTime(35); }
            set { Set(35, value); }
        }

        /// <summary />
        public System.TimeSpan Tutopm
        {
            get { return this.GetTime(36); }
            set { Set(36, value); }
        }

        /// <summary />
        public System.TimeSpan Wefromam
        {
            get { return this.GetTime(37); }
            set { Set(37, value); }
        }

        /// <summary />
        public System.TimeSpan Wetoam
        {
            get { return this.GetTime(38); }
            set { Set(38, value); }
        }

        /// <summary />
        public System.TimeSpan Wefrompm
        {
            get { return this.GetTime(39); }
            set { Set(39, value); }
        }

        /// <summary />
        public System.TimeSpan Wetopm
        {
            get { return this.GetTime(40); }
            set { Set(40, value); }
        }

        /// <summary />
        public System.TimeSpan Thfromam
        {
            get { return this.GetTime(41); }
            set { Set(41, value); }
        }

        /// <summary />
        public System.TimeSpan Thtoam
        {
            get { return this.GetTime(42); }
            set { Set(42, value); }
        }

        /// <summary />
        public System.TimeSpan Thfrompm
        {
            get { return this.GetTime(43); }
            set { Set(43, value); }
        }

        /// <summary />
        public System.TimeSpan Thtopm
        {
            get { return this.GetTime(44); }
            set { Set(44, value); }
        }

        /// <summary />
        public System.TimeSpan Frfromam
        {
            get { return this.GetTime(45); }
            set { Set(45, value); }
        }

        /// <summary />
        public System.TimeSpan Frtoam
        {
            get { return this.GetTime(46); }
            set { Set(46, value); }
        }

        /// <summary />
        public System.TimeSpan Frfrompm
        {
            get { return this.GetTime(47); }
            set { Set(47, value); }
        }

        /// <summary />
        public System.TimeSpan Frtopm
        {
            get { return this.GetTime(48); }
            set { Set(48, value); }
        }

        /// <summary />
        public System.TimeSpan Safromam
        {
            get { return this.GetTime(49); }
            set { Set(49, value); }
        }

        /// <summary />
        public System.TimeSpan Satoam
        {
            get { return this.GetTime(50); }
            set { Set(50, value); }
        }

        /// <summary />
        public System.TimeSpan Safrompm
        {
            get { return this.GetTime(51); }
            set { Set(51, value); }
        }

        /// <summary />
        public System.TimeSpan Satopm
        {
            get { return this.GetTime(52); }
            set { Set(52, value); }
        }

        /// <summary />
        public System.TimeSpan Sufromam
        {
            get { return this.GetTime(53); }
            set { Set(53, value); }
        }

        /// <summary />
        public System.TimeSpan Sutoam
        {
            get { return this.GetTime(54); }
            set { Set(54, value); }
        }

        /// <summary />
        public System.TimeSpan Sufrompm
        {
            get { return this.GetTime(55); }
            set { Set(55, value); }
        }

        /// <summary />
        public System.TimeSpan Sutopm
        {
            get { return this.GetTime(56); }
            set { Set(56, value); }
        }

        /// <summary />
        public short LanguageNo
        {
            get { return this.GetInt16(57); }
            set { Set(57, value); }
        }

        /// <summary />
        public string Lang
        {
            get { return this.Get(58); }
            set { this.Set(58, value); }
        }

        /// <summary />
        public string Desktop
        {
            get { return this.Get(59); }
            set { this.Set(59, value); }
        }

        /// <summary />
        public short CoGrp
        {
            get { return this.GetInt16(60); }
            set { Set(60, value); }
        }

        /// <summary />
        public int CoNo
        {
            get { return this.GetInt32(61); }
            set { Set(61, value); }
        }

        /// <summary />
        public short PeGrp
        {
            get { return this.GetInt16(62); }
            set { Set(62, value); }
        }

        /// <summary />
        public int PeNo
        {
            get { return this.GetInt32(63); }
            set { Set(63, value); }
        }

        /// <summary />
        public int TenantNo
        {
            get { return this.GetInt32(4003); }
            set { Set(4003, value); }
        }

        /// <summary />
        public string TenantName
        {
            get { return this.Get(65); }
            set { this.Set(65, value); }
        }

        /// <summary />
        [BusinessObjectField("E-mail2")]
        public string @Email2
        {
            get { return this.Get(66); }
            set { this.Set(66, value); }
        }

        /// <summary />
        [BusinessObjectField("E-mailPriv")]
        public string @EmailPriv
        {
            get { return this.Get(67); }
            set { this.Set(67, value); }
        }

        /// <summary />
        [BusinessObjectField("Type")]
        public string @Type_
        {
            get { return this.Get(68); }
            set { this.Set(68, value); }
        }

        /// <summary />
        public bool Inactive
        {
            get { return this.GetBoolean(69); }
            set { Set(69, value); }
        }

        /// <summary />
        public bool Public
        {
            get { return this.GetBoolean(70); }
            set { Set(70, value); }
        }

        /// <summary />
        public int GrpLeaderID
        {
            get { return this.GetInt32(71); }
            set { Set(71, value); }
        }

        /// <summary />
        public int SuperiorID
        {
            get { return this.GetInt32(72); }
            set { Set(72, value); }
        }

        /// <summary />
        public int DeputyID
        {
            get { return this.GetInt32(73); }
            set { Set(73, value); }
        }

        /// <summary />
        public int OwnerID
        {
            get { return this.GetInt32(74); }
            set { Set(74, value); }
        }

        /// <summary />
        public string ExtSystem
        {
            get { return this.Get(75); }
            set { this.Set(75, value); }
        }

        /// <summary />
        public string ExtKey
        {
            get { return this.Get(76); }
            set { this.Set(76, value); }
        }

        /// <summary />
        public string FreeK1
        {
            get { return this.Get(77); }
            set { this.Set(77, value); }
        }

        /// <summary />
        public string FreeK2
        {
            get { return this.Get(78); }
            set { this.Set(78, value); }
        }

        /// <summary />
        public string FreeK3
        {
            get { return this.Get(79); }
            set { this.Set(79, value); }
        }

        /// <summary />
        public string FreeC1
        {
            get { return this.Get(80); }
            set { this.Set(80, value); }
        }

        /// <summary />
        public string FreeC2
        {
            get { return this.Get(81); }
            set { this.Set(81, value); }
        }

        /// <summary />
        public string FreeC3
        {
            get { return this.Get(82); }
            set { this.Set(82, value); }
        }

        /// <summary />
        public int FreeN1
        {
            get { return this.GetInt32(83); }
            set { Set(83, value); }
        }

        /// <summary />
        public int FreeN2
        {
            get { return this.GetInt32(84); }
            set { Set(84, value); }
        }

        /// <summary />
        public int FreeN3
        {
            get { return this.GetInt32(85); }
            set { Set(85, value); }
        }

        /// <summary />
        public System.DateTime FreeD1
        {
            get { return this.GetDate(86); }
            set { Set(86, value); }
        }

        /// <summary />
        public System.DateTime FreeD2
        {
            get { return this.GetDate(87); }
            set { Set(87, value); }
        }

        /// <summary />
        public System.DateTime FreeD3
        {
            get { return this.GetDate(88); }
            set { Set(88, value); }
        }

        /// <summary />
        public bool FreeL1
        {
            get { return this.GetBoolean(89); }
            set { Set(89, value); }
        }

        /// <summary />
        public bool FreeL2
        {
            get { return this.GetBoolean(90); }
            set { Set(90, value); }
        }

        /// <summary />
        public bool FreeL3
        {
            get { return this.GetBoolean(91); }
            set { Set(91, value); }
        }

        /// <summary />
        public double FreeDec1
        {
            get { return this.GetDouble(92); }
            set { Set(92, value); }
        }

        /// <summary />
        public double FreeDec2
        {
            get { return this.GetDouble(93); }
            set { Set(93, value); }
        }

        /// <summary />
        public double FreeDec3
        {
            get { return this.GetDouble(94); }
            set { Set(94, value); }
        }

        /// <summary />
        public string RightsGrp
        {
            get { return this.Get(95); }
            set { this.Set(95, value); }
        }

        /// <summary />
        public string OrgGrp
        {
            get { return this.Get(96); }
            set { this.Set(96, value); }
        }

        /// <summary />
        public string GrpLeader
        {
            get { return this.Get(97); }
            set { this.Set(97, value); }
        }

        /// <summary />
        public string Superior
        {
            get { return this.Get(98); }
            set { this.Set(98, value); }
        }

        /// <summary />
        public string Deputy
        {
            get { return this.Get(99); }
            set { this.Set(99, value); }
        }

        /// <summary />
        public string Owner
        {
            get { return this.Get(100); }
            set { this.Set(100, value); }
        }

        /// <summary />
        public string TelephoneStandardProfile
        {
            get { return this.Get(101); }
            set { this.Set(101, value); }
        }

        /// <summary />
        public string TelephoneProfiles
        {
            get { return this.Get(102); }
            set { this.Set(102, value); }
        }

        /// <summary />
        public bool Internal
        {
            get { return this.GetBoolean(103); }
            set { Set(103, value); }
        }

        /// <summary />
        public bool Role
        {
            get { return this.GetBoolean(104); }
            set { Set(104, value); }
        }

        /// <summary />
        public bool IndividualWorkingTime
        {
            get { return this.GetBoolean(105); }
            set { Set(105, value); }
        }

        /// <summary />
        public string HierarchyCode
        {
            get { return this.Get(106); }
            set { this.Set(106, value); }
        }

        /// <summary />
        public string Signature
        {
            get { return this.Get(107); }
            set { this.Set(107, value); }
        }

        /// <summary />
        public bool UseSyncSettings
        {
            get { return this.GetBoolean(108); }
            set { Set(108, value); }
        }

        /// <summary />
        public bool SyncEmails
        {
            get { return this.GetBoolean(109); }
            set { Set(109, value); }
        }

        /// <summary />
        public bool SyncContacts
        {
            get { return this.GetBoolean(110); }
            set { Set(110, value); }
        }

        /// <summary />
        public bool SyncAppointments
        {
            get { return this.GetBoolean(111); }
            set { Set(111, value); }
        }

        /// <summary />
        public string Company
        {
            get { return this.Get(112); }
            set { this.Set(112, value); }
        }

        /// <summary />
        public string Person
        {
            get { return this.Get(113); }
            set { this.Set(113, value); }
        }

        /// <summary />
        public bool SyncTasks
        {
            get { return this.GetBoolean(114); }
            set { Set(114, value); }
        }

        /// <summary />
        public bool OfflineUser
        {
            get { return this.GetBoolean(115); }
            set { Set(115, value); }
        }

        /// <summary />
        public bool OfflineStatInit
        {
            get { return this.GetBoolean(116); }
            set { Set(116, value); }
        }

        /// <summary />
        public short OfflineStatNo
        {
            get { return this.GetInt16(117); }
            set { Set(117, value); }
        }

        /// <summary />
        public string OfflineStatName
        {
            get { return this.Get(118); }
            set { this.Set(118, value); }
        }

        /// <summary />
        public string UserName
        {
            get { return this.Get(119); }
            set { this.Set(119, value); }
        }

        /// <summary />
        public string Calendar
        {
            get { return this.Get(120); }
            set { this.Set(120, value); }
        }

        /// <summary />
        public double Latitude
        {
            get { return this.GetDouble(121); }
            set { Set(121, value); }
        }

        /// <summary />
        public double Longitude
        {
            get { return this.GetDouble(122); }
            set { Set(122, value); }
        }

        /// <summary />
        public string GeoCoordPrecision
        {
            get { return this.Get(123); }
            set { this.Set(123, value); }
        }

        /// <summary />
        public long GeoCoordLastUpdated
        {
            get { return this.GetInt32(124); }
            set { Set(124, (double)value); }
        }

        /// <summary />
        public string WebConfiguration
        {
            get { return this.Get(125); }
            set { this.Set(125, value); }
        }

        /// <summary />
        public string RasConfiguration
        {
            get { return this.Get(126); }
            set { this.Set(126, value); }
        }

        /// <summary />
        public string TabletConfiguration
        {
            get { return this.Get(127); }
            set { this.Set(127, value); }
        }

        /// <summary />
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { Set(4015, value); }
        }

        /// <summary />
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { Set(4016, value); }
        }

        /// <summary>
        /// Get the default language of the user (not a real field)
        /// </summary>
        public update.Lib.Contracts.LanguageUid DefaultLanguage
        {
            get
            {
                string langNoString = this.Get(57);
                if (string.IsNullOrEmpty(langNoString))
                    return new update.Lib.Contracts.LanguageUid(update.Lib.Contracts.LanguageCode.Undefined, 0);
                int langNo = int.Parse(langNoString);
                return this.InfoArea.Services.Get<update.Crm.Contracts.Services.ILanguagesService>().ToLanguageUid(langNo);
            }
        }
    }
}
