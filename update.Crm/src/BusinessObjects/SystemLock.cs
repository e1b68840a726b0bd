using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.BusinessObjects;
using update.Lib.Contracts.Services;


namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// <para>Tabelle: T_SystemLock</para>
    /// <para>SystemLock</para>
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("T4")]
    public class SystemLock : BusinessObjectBase
    {
        public SystemLock() : base(BusinessObjectTools.GetInfoAreaService("T4"))
        {

        }

        public SystemLock(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "T4"), (string)null)
        {
        }

        public SystemLock(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "T4"), recordId)
        {
        }

        public SystemLock(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        public SystemLock(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }

        public SystemLock(IBusinessObject bo) : base(bo)
        {

        }
        
        

        public override IBusinessObject CreateInstance()
        {
            return new SystemLock(InfoArea);
        }

        /// <summary>
        ///<para>Statischer Lock-Typ</para>
        ///<para>StatNo, nummerisch (5,0)/short</para>
        /// <para>Field: StatNo, Property: StatNo</para>
        /// </summary>
        public short StatNo
        {
            get => this.GetInt16(0);
            set => this.Set(0, value);
        }

        /// <summary>
        ///<para>Lfd. Nummer</para>
        ///<para>SeqNo, nummerisch (10,0)/int</para>
        /// <para>Field: SeqNo, Property: SeqNo</para>
        /// </summary>
        public int SeqNo
        {
            get => this.GetInt32(1);
            set => this.Set(1, value);
        }

        /// <summary>
        ///<para>Lockart</para>
        ///<para>LockStatNo, nummerisch (5,0)/Int16</para>
        /// <para>Field: LockStatNo, Property: LockStatNo</para>
        /// </summary>
        public short LockStatNo
        {
            get => this.GetInt16(2);
            set => this.Set(2, value);
        }

        /// <summary>
        ///<para>Lockdatum Begin</para>
        ///<para>LockDateBegin, Datum (10,0)/DateTime</para>
        /// <para>Field: LockDateBegin, Property: LockDateBegin</para>
        /// </summary>
        public DateTime LockDateBegin
        {
            get => this.GetDate(3);
            set => this.Set(3, value);
        }

        /// <summary>
        ///<para>Lock Uhrzeit Begin</para>
        ///<para>LockTimeBegin, Zeit (10,0)/TimeSpan</para>
        /// <para>Field: LockTimeBegin, Property: LockTimeBegin</para>
        /// </summary>
        public TimeSpan LockTimeBegin
        {
            get => this.GetTime(4);
            set => this.Set(4, value);
        }

        /// <summary>
        ///<para>Lockdatum Ende</para>
        ///<para>LockDateEnd, Datum (10,0)/DateTime</para>
        /// <para>Field: LockDateEnd, Property: LockDateEnd</para>
        /// </summary>
        public DateTime LockDateEnd
        {
            get => this.GetDate(5);
            set => this.Set(5, value);
        }

        /// <summary>
        ///<para>Lock Uhrzeit Ende</para>
        ///<para>LockTimeEnd, Zeit (10,0)/TimeSpan</para>
        /// <para>Field: LockTimeEnd, Property: LockTimeEnd</para>
        /// </summary>
        public TimeSpan LockTimeEnd
        {
            get => this.GetTime(6);
            set => this.Set(6, value);
        }

        /// <summary>
        ///<para>Lock-Typ</para>
        ///<para>LockType, Text (255)/string</para>
        /// <para>Field: LockType, Property: LockType</para>
        /// </summary>
        public string LockType
        {
            get => this.Get(7);
            set => this.Set(7, value);
        }

        /// <summary>
        ///<para>Interactive</para>
        ///<para>Interactive, Boolean/boolean</para>
        /// <para>Field: Interactive, Property: Interactive</para>
        /// </summary>
        public bool Interactive
        {
            get => this.GetBoolean(8);
            set => this.Set(8, value);
        }

        /// <summary>
        ///<para>Configuration</para>
        ///<para>Configuration, Boolean/boolean</para>
        /// <para>Field: Configuration, Property: Configuration</para>
        /// </summary>
        public bool Configuration
        {
            get => this.GetBoolean(9);
            set => this.Set(9, value);
        }

        /// <summary>
        ///<para>Database</para>
        ///<para>Database, Boolean/boolean</para>
        /// <para>Field: Database, Property: Database</para>
        /// </summary>
        public bool Database
        {
            get => this.GetBoolean(10);
            set => this.Set(10, value);
        }

        /// <summary>
        ///<para>Rebuild</para>
        ///<para>Rebuild, Boolean/boolean</para>
        /// <para>Field: Rebuild, Property: Rebuild</para>
        /// </summary>
        public bool Rebuild
        {
            get => this.GetBoolean(11);
            set => this.Set(11, value);
        }

        /// <summary>
        ///<para>Rights</para>
        ///<para>Rights, Boolean/boolean</para>
        /// <para>Field: Rights, Property: Rights</para>
        /// </summary>
        public bool Rights
        {
            get => this.GetBoolean(12);
            set => this.Set(12, value);
        }

        /// <summary>
        ///<para>Service</para>
        ///<para>Service, Boolean/boolean</para>
        /// <para>Field: Service, Property: Service</para>
        /// </summary>
        public bool Service
        {
            get => this.GetBoolean(13);
            set => this.Set(13, value);
        }

        /// <summary>
        ///<para>Import</para>
        ///<para>Import, Boolean/boolean</para>
        /// <para>Field: Import, Property: Import</para>
        /// </summary>
        public bool Import
        {
            get => this.GetBoolean(14);
            set => this.Set(14, value);
        }

        /// <summary>
        ///<para>Export</para>
        ///<para>Export, Boolean/boolean</para>
        /// <para>Field: Export, Property: Export</para>
        /// </summary>
        public bool Export
        {
            get => this.GetBoolean(15);
            set => this.Set(15, value);
        }

        /// <summary>
        ///<para>Print</para>
        ///<para>Print, Boolean/boolean</para>
        /// <para>Field: Print, Property: Print</para>
        /// </summary>
        public bool Print
        {
            get => this.GetBoolean(16);
            set => this.Set(16, value);
        }

        /// <summary>
        ///<para>Communication</para>
        ///<para>Communication, Boolean/boolean</para>
        /// <para>Field: Communication, Property: Communication</para>
        /// </summary>
        public bool Communication
        {
            get => this.GetBoolean(17);
            set => this.Set(17, value);
        }

        /// <summary>
        ///<para>Analysis</para>
        ///<para>Analysis, Boolean/boolean</para>
        /// <para>Field: Analysis, Property: Analysis</para>
        /// </summary>
        public bool Analysis
        {
            get => this.GetBoolean(18);
            set => this.Set(18, value);
        }

        /// <summary>
        ///<para>Web</para>
        ///<para>WEB, Boolean/boolean</para>
        /// <para>Field: WEB, Property: WEB</para>
        /// </summary>
        public bool WEB
        {
            get => this.GetBoolean(19);
            set => this.Set(19, value);
        }

        /// <summary>
        ///<para>XML</para>
        ///<para>XML, Boolean/boolean</para>
        /// <para>Field: XML, Property: XML</para>
        /// </summary>
        public bool XML
        {
            get => this.GetBoolean(20);
            set => this.Set(20, value);
        }

        /// <summary>
        ///<para>Groupware</para>
        ///<para>Groupware, Boolean/boolean</para>
        /// <para>Field: Groupware, Property: Groupware</para>
        /// </summary>
        public bool Groupware
        {
            get => this.GetBoolean(21);
            set => this.Set(21, value);
        }

        /// <summary>
        ///<para>TemplateManagement</para>
        ///<para>TemplateManagement, Boolean/boolean</para>
        /// <para>Field: TemplateManagement, Property: TemplateManagement</para>
        /// </summary>
        public bool TemplateManagement
        {
            get => this.GetBoolean(22);
            set => this.Set(22, value);
        }

        /// <summary>
        ///<para>PDA</para>
        ///<para>PDA, Boolean/boolean</para>
        /// <para>Field: PDA, Property: PDA</para>
        /// </summary>
        public bool PDA
        {
            get => this.GetBoolean(23);
            set => this.Set(23, value);
        }

        /// <summary>
        ///<para>Phone</para>
        ///<para>Phone, Boolean/boolean</para>
        /// <para>Field: Phone, Property: Phone</para>
        /// </summary>
        public bool Phone
        {
            get => this.GetBoolean(24);
            set => this.Set(24, value);
        }

        /// <summary>
        ///<para>Voice</para>
        ///<para>VOICE, Boolean/boolean</para>
        /// <para>Field: VOICE, Property: VOICE</para>
        /// </summary>
        public bool VOICE
        {
            get => this.GetBoolean(25);
            set => this.Set(25, value);
        }

        /// <summary>
        ///<para>Web Services</para>
        ///<para>WebServices, Boolean/boolean</para>
        /// <para>Field: WebServices, Property: WebServices</para>
        /// </summary>
        public bool WebServices
        {
            get => this.GetBoolean(26);
            set => this.Set(26, value);
        }

        /// <summary>
        ///<para>Toolbar</para>
        ///<para>Toolbar, Boolean/boolean</para>
        /// <para>Field: Toolbar, Property: Toolbar</para>
        /// </summary>
        public bool Toolbar
        {
            get => this.GetBoolean(27);
            set => this.Set(27, value);
        }

        /// <summary>
        ///<para>Touch</para>
        ///<para>Touch, Boolean/boolean</para>
        /// <para>Field: Touch, Property: Touch</para>
        /// </summary>
        public bool Touch
        {
            get => this.GetBoolean(28);
            set => this.Set(28, value);
        }

        /// <summary>
        ///<para>Groupware Connector</para>
        ///<para>GroupwareConnector, Boolean/boolean</para>
        /// <para>Field: GroupwareConnector, Property: GroupwareConnector</para>
        /// </summary>
        public bool GroupwareConnector
        {
            get => this.GetBoolean(29);
            set => this.Set(29, value);
        }

        /// <summary>
        ///<para>Analytics</para>
        ///<para>Analytics, Boolean/boolean</para>
        /// <para>Field: Analytics, Property: Analytics</para>
        /// </summary>
        public bool Analytics
        {
            get => this.GetBoolean(30);
            set => this.Set(30, value);
        }

        /// <summary>
        ///<para>Server</para>
        ///<para>Server, Boolean/boolean</para>
        /// <para>Field: Server, Property: Server</para>
        /// </summary>
        public bool Server
        {
            get => this.GetBoolean(31);
            set => this.Set(31, value);
        }

        /// <summary>
        ///<para>Montag</para>
        ///<para>LockMonday, Boolean/boolean</para>
        /// <para>Field: LockMonday, Property: LockMonday</para>
        /// </summary>
        public bool LockMonday
        {
            get => this.GetBoolean(32);
            set => this.Set(32, value);
        }

        /// <summary>
        ///<para>Dienstag</para>
        ///<para>LockTuesday, Boolean/boolean</para>
        /// <para>Field: LockTuesday, Property: LockTuesday</para>
        /// </summary>
        public bool LockTuesday
        {
            get => this.GetBoolean(33);
            set => this.Set(33, value);
        }

        /// <summary>
        ///<para>Mittwoch</para>
        ///<para>LockWednesday, Boolean/boolean</para>
        /// <para>Field: LockWednesday, Property: LockWednesday</para>
        /// </summary>
        public bool LockWednesday
        {
            get => this.GetBoolean(34);
            set => this.Set(34, value);
        }

        /// <summary>
        ///<para>Donnerstag</para>
        ///<para>LockThursday, Boolean/boolean</para>
        /// <para>Field: LockThursday, Property: LockThursday</para>
        /// </summary>
        public bool LockThursday
        {
            get => this.GetBoolean(35);
            set => this.Set(35, value);
        }

        /// <summary>
        ///<para>Freitag</para>
        ///<para>LockFriday, Boolean/boolean</para>
        /// <para>Field: LockFriday, Property: LockFriday</para>
        /// </summary>
        public bool LockFriday
        {
            get => this.GetBoolean(36);
            set => this.Set(36, value);
        }

        /// <summary>
        ///<para>Samstag</para>
        ///<para>LockSaturday, Boolean/boolean</para>
        /// <para>Field: LockSaturday, Property: LockSaturday</para>
        /// </summary>
        public bool LockSaturday
        {
            get => this.GetBoolean(37);
            set => this.Set(37, value);
        }

        /// <summary>
        ///<para>Sonntag</para>
        ///<para>LockSunday, Boolean/boolean</para>
        /// <para>Field: LockSunday, Property: LockSunday</para>
        /// </summary>
        public bool LockSunday
        {
            get => this.GetBoolean(38);
            set => this.Set(38, value);
        }

        /// <summary>
        ///<para>Tageslock Begin</para>
        ///<para>DailyLockBegin, Zeit (10,0)/TimeSpan</para>
        /// <para>Field: DailyLockBegin, Property: DailyLockBegin</para>
        /// </summary>
        public TimeSpan DailyLockBegin
        {
            get => this.GetTime(39);
            set => this.Set(39, value);
        }

        /// <summary>
        ///<para>Tageslock Ende</para>
        ///<para>DailyLockEnd, Zeit (10,0)/TimeSpan</para>
        /// <para>Field: DailyLockEnd, Property: DailyLockEnd</para>
        /// </summary>
        public TimeSpan DailyLockEnd
        {
            get => this.GetTime(40);
            set => this.Set(40, value);
        }

        /// <summary>
        /// <para>ParticipantID</para>
        /// <para>Table: CT4_T_User, Column: UserId0</para>
        /// </summary>
        public string ParticipantID
        {
            get => this.Get(41);
            set => this.Set(41, value);
        }

        /// <summary>
        /// <para>Text</para>
        /// <para>Table: CT4_T_User, Column: Name</para>
        /// </summary>
        public string Text
        {
            get => this.Get(42);
            set => this.Set(42, value);
        }

        /// <summary>
        /// <para>Inactive</para>
        /// <para>Table: CT4_T_User, Column: Inactive</para>
        /// </summary>
        public bool Inactive
        {
            get => this.GetBoolean(43);
            set => this.Set(43, value);
        }

        /// <summary>
        /// <para>Archive</para>
        /// <para>Table: CT4_T_User, Column: Archive</para>
        /// </summary>
        public bool Archive
        {
            get => this.GetBoolean(44);
            set => this.Set(44, value);
        }

        /// <summary>
        /// <para>UserName</para>
        /// <para>Table: CT4_T_User, Column: UniversalName</para>
        /// </summary>
        public string UserName
        {
            get => this.Get(45);
            set => this.Set(45, value);
        }

        /// <summary>
        /// <para>RepID</para>
        /// <para>Table: CT4_T_User, Column: Rep_Id</para>
        /// </summary>
        public int RepID
        {
            get => this.GetInt32(46);
            set => this.Set(46, value);
        }

        /// <summary>
        /// <para>Module</para>
        /// <para>Table: CT4_T_Module, Column: Name</para>
        /// </summary>
        public string Module
        {
            get => this.Get(47);
            set => this.Set(47, value);
        }

        /// <summary>
        /// <para>WinUserName</para>
        /// <para>Table: T_SystemLock, Column: Windows_User</para>
        /// </summary>
        public string WinUserName
        {
            get => this.Get(48);
            set => this.Set(48, value);
        }

        /// <summary>
        /// <para>ComputerName</para>
        /// <para>Table: T_SystemLock, Column: ComputerName</para>
        /// </summary>
        public string ComputerName
        {
            get => this.Get(49);
            set => this.Set(49, value);
        }

        /// <summary>
        /// <para>TimeUntilLock</para>
        /// <para>Table: T_SystemLock, Column: TimeUntilLock</para>
        /// </summary>
        public int TimeUntilLock
        {
            get => this.GetInt32(50);
            set => this.Set(50, value);
        }

        /// <summary>
        /// <para>StationName</para>
        /// <para>Table: T_SystemLock, Column: StationName</para>
        /// </summary>
        public string StationName
        {
            get => this.Get(51);
            set => this.Set(51, value);
        }


        /// <summary>
        ///<para>Participants</para>
        ///<para>Participants, Text</para>
        /// <para>Field: Participants, Property: Participants</para>
        /// </summary>
        public string Participants
        {
            get => this.Get(52);
            set => this.Set(52, value);
        }

        /// <summary>
        ///<para>Rep</para>
        ///<para>Rep, Text</para>
        /// <para>Field: Rep, Property: Rep</para>
        /// </summary>
        public string Rep
        {
            get => this.Get(53);
            set => this.Set(53, value);
        }

        /// <summary>
        ///<para>Angelegt am</para>
        ///<para>New, Datum</para>
        /// <para>Field: New, Property: New</para>
        /// </summary>
        public DateTime New
        {
            get => this.GetDate(4010);
            set => this.Set(4010, value);
        }

        /// <summary>
        ///<para>Geändert am</para>
        ///<para>Upd, Datum</para>
        /// <para>Field: Upd, Property: Upd</para>
        /// </summary>
        public DateTime Upd
        {
            get => this.GetDate(4011);
            set => this.Set(4011, value);
        }

        /// <summary>
        ///<para>Löschkennzeichen</para>
        ///<para>DelCd, Boolean</para>
        /// <para>Field: DelCd, Property: DelCd</para>
        /// </summary>
        public bool DelCd
        {
            get => this.GetBoolean(4013);
            set => this.Set(4013, value);
        }

        /// <summary>
        ///<para>Astnr</para>
        ///<para>Astnr, nummerisch</para>
        /// <para>Field: Astnr, Property: Astnr</para>
        /// </summary>
        public short Astnr
        {
            get => this.GetInt16(4012);
            set => this.Set(4012, value);
        }

        /// <summary>
        ///<para>ChangeMode</para>
        ///<para>CmCd, Boolean</para>
        /// <para>Field: CmCd, Property: CmCd</para>
        /// </summary>
        public bool CmCd
        {
            get => this.GetBoolean(4014);
            set => this.Set(4014, value);
        }

        /// <summary>
        ///<para>Angelegt um</para>
        ///<para>NewTime, Zeit</para>
        /// <para>Field: NewTime, Property: NewTime</para>
        /// </summary>
        public TimeSpan NewTime
        {
            get => this.GetTime(4015);
            set => this.Set(4015, value);
        }

        /// <summary>
        ///<para>Geändert um</para>
        ///<para>UpdTime, Zeit</para>
        /// <para>Field: UpdTime, Property: UpdTime</para>
        /// </summary>
        public TimeSpan UpdTime
        {
            get => this.GetTime(4016);
            set => this.Set(4016, value);
        }
    }
}
