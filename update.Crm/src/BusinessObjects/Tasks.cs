using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;


namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// task.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [update.Crm.Contracts.BusinessObjects.BusinessObject("A1")]
    public class Tasks : BusinessObjectBase
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Tasks"/> class.
        /// </summary>
        public Tasks() : base(BusinessObjectTools.GetInfoAreaService("A1")) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tasks"/> class.
        /// </summary>
        /// <param name="services">The services.</param>
        public Tasks(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "A1")) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tasks"/> class.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="recordId">The record id.</param>
        public Tasks(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "A1"), recordId) { }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Tasks"/> class.
        /// </summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="defaultsName">Name of the default</param>
        public Tasks(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tasks"/> class.
        /// </summary>
        /// <param name="infoArea">The infoArea.</param>
        /// <param name="recordId">The record id.</param>
        public Tasks(IInfoAreaService infoArea, RecordId recordId): base(infoArea,recordId) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="Tasks"/> class.
        /// </summary>
        /// <param name="bo">The bo.</param>
        public Tasks(IBusinessObject bo): base(bo) { }
        #endregion

        #region factory method
        /// <summary>
        /// This methods creates a new, uninitialized instance of the class.<br/>
        /// For example, the call <c>Contact ct = c.CreateInstance();</c> is equivalent to but faster than
        /// <c>Contact ct = new Contact();</c>
        /// </summary>
        /// <returns>A new and uninitialized object of this class. Note that it will not have a valid BusinessObjectManager.</returns>
        /// <remarks>
        /// This method is intended for extension developers. Using it is an alternative to writing
        /// <c>new BusinessObject()</c>. The advantage to using this method is that it allows the system to 
        /// handle the creation of data objects.<br/>
        /// There are two reasons why the system provides this mechanism for extension developers:
        /// - Faster creation of objects: Some business objects are used in places that are very time-critical for performance
        /// - Support for business object framework: The InfoAreaService needs this mechanism to create new bodies
        ///   (store data in their containers)
        /// </remarks>
        public override IBusinessObject CreateInstance()
        {
            return new Tasks(InfoArea);
        }
        #endregion

        #region properties
        /// <summary>
        /// Unique &amp; sequential number of entry within StatNo &amp; SeqNo
        /// </summary>
        /// <returns></returns>
        public Int16 StatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Sequential number of entry within StatNo &amp; SeqNo
        /// </summary>
        /// <returns></returns>
        public int SeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        /// <summary>
        /// Status of task
        /// </summary>
        /// <returns></returns>
        public string Status
        {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// ID of repition group
        /// </summary>
        /// <returns></returns>
        public int RepGrpID
        {
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// ID of repition person
        /// </summary>
        /// <returns></returns>
        public int RepID
        {
            get { return this.GetInt32(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// Priority (1 = high, 2 = medium, 3 = low)
        /// </summary>
        /// <returns></returns>
        public string Priority
        {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }

        /// <summary>
        /// Flag if task is private
        /// </summary>
        /// <returns></returns>
        public bool Private
        {
            get { return this.GetBoolean(6); }
            set { this.Set(6, value); }
        }

        /// <summary>
        /// Flag if single job or periodic check
        /// </summary>
        /// <returns></returns>
        public bool SingleJob
        {
            get { return this.GetBoolean(7); }
            set { this.Set(7, value); }
        }

        /// <summary>
        /// Date when task was done
        /// </summary>
        /// <returns></returns>
        public DateTime DoneDate
        {
            get { return this.GetDate(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        /// Time when task was done
        /// </summary>
        /// <returns></returns>
        public TimeSpan DoneTime
        {
            get { return this.GetTime(9); }
            set { this.Set(9, value); }
        }

        /// <summary>
        /// ID of owner person
        /// </summary>
        /// <returns></returns>
        public int OwnerID
        {
            get { return this.GetInt32(10); }
            set { this.Set(10, value); }
        }

        /// <summary>
        /// ID of owner group
        /// </summary>
        /// <returns></returns>
        public int OwnerGrpID
        {
            get { return this.GetInt32(11); }
            set { this.Set(11, value); }
        }

        /// <summary>
        /// Task station or personal task station
        /// </summary>
        /// <returns></returns>
        public Int16 TargetStation
        {
            get { return this.GetInt16(12); }
            set { this.Set(12, value); }
        }

        /// <summary>
        /// Flag if task is an appointment
        /// </summary>
        /// <returns></returns>
        public bool Appointment
        {
            get { return this.GetBoolean(13); }
            set { this.Set(13, value); }
        }

        /// <summary>
        /// Date until task must be done/appointment starts
        /// </summary>
        /// <returns></returns>
        public DateTime DueDate
        {
            get { return this.GetDate(14); }
            set { this.Set(14, value); }
        }

        /// <summary>
        /// Time until task must be done/appointment starts
        /// </summary>
        /// <returns></returns>
        public TimeSpan DueTime
        {
            get { return this.GetTime(15); }
            set { this.Set(15, value); }
        }

        /// <summary>
        /// Duration of appointments in minutes
        /// </summary>
        /// <returns></returns>
        public Int16 Duration
        {
            get { return this.GetInt16(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// Unit of repetition (I = minutes, H = hours, D = days, W = weeks, M = months, Y = years)
        /// </summary>
        /// <returns></returns>
        public string Unit
        {
            get { return this.Get(17); }
            set { this.Set(17, value); }
        }

        /// <summary>
        /// Flag if tasks after ... are delete
        /// </summary>
        /// <returns></returns>
        public bool Delete
        {
            get { return this.GetBoolean(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        /// Days
        /// </summary>
        /// <returns></returns>
        public Int16 Delafterdays
        {
            get { return this.GetInt16(19); }
            set { this.Set(19, value); }
        }

        /// <summary>
        /// Notes
        /// </summary>
        /// <returns></returns>
        public string Text
        {
            get { return this.Get(20); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// ID of person who processed
        /// </summary>
        /// <returns></returns>
        public int ProcessedByID
        {
            get { return this.GetInt32(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// New
        /// </summary>
        /// <returns></returns>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Upd
        /// </summary>
        /// <returns></returns>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// Del
        /// </summary>
        /// <returns></returns>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// Runtime
        /// </summary>
        /// <returns></returns>
        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// Cm
        /// </summary>
        /// <returns></returns>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// Creator Status
        /// </summary>
        /// <returns></returns>
        public string CreatorStatus
        {
            get { return this.Get(27); }
            set { this.Set(27, value); }
        }

        /// <summary>
        /// Tenant Number
        /// </summary>
        /// <returns></returns>
        public int TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
        }

        /// <summary>
        /// ID processing group
        /// </summary>
        /// <returns></returns>
        public int ProcessedByGrpID
        {
            get { return this.GetInt32(29); }
            set { this.Set(29, value); }
        }

        /// <summary>
        /// Repetition person
        /// </summary>
        /// <returns></returns>
        public string Rep
        {
            get { return this.Get(30); }
            set { this.Set(30, value); }
        }

        /// <summary>
        /// Owner person
        /// </summary>
        /// <returns></returns>
        public string Owner
        {
            get { return this.Get(31); }
            set { this.Set(31, value); }
        }

        /// <summary>
        /// Processed by person
        /// </summary>
        /// <returns></returns>
        public string ProcessedBy
        {
            get { return this.Get(32); }
            set { this.Set(32, value); }
        }

        /// <summary>
        /// Repetition group
        /// </summary>
        /// <returns></returns>
        public string RepGrp
        {
            get { return this.Get(33); }
            set { this.Set(33, value); }
        }

        /// <summary>
        /// Owner group
        /// </summary>
        /// <returns></returns>
        public string OwnerGrp
        {
            get { return this.Get(34); }
            set { this.Set(34, value); }
        }

        /// <summary>
        /// Processed by group
        /// </summary>
        /// <returns></returns>
        public string ProcessedByGrp
        {
            get { return this.Get(35); }
            set { this.Set(35, value); }
        }

        /// <summary>
        /// External_calendar
        /// </summary>
        /// <returns></returns>
        public bool ExtCalendar
        {
            get { return this.GetBoolean(36); }
            set { this.Set(36, value); }
        }

        /// <summary>
        /// Participants person
        /// </summary>
        /// <returns></returns>
        public string ParticipantID
        {
            get { return this.Get(37); }
            set { this.Set(37, value); }
        }

        /// <summary>
        /// StartDate
        /// </summary>
        /// <returns></returns>
        public DateTime StartDate
        {
            get { return this.GetDate(38); }
            set { this.Set(38, value); }
        }

        /// <summary>
        /// StartTime
        /// </summary>
        /// <returns></returns>
        public TimeSpan StartTime
        {
            get { return this.GetTime(39); }
            set { this.Set(39, value); }
        }

        /// <summary>
        /// EndDate
        /// </summary>
        /// <returns></returns>
        public DateTime EndDate
        {
            get { return this.GetDate(40); }
            set { this.Set(40, value); }
        }

        /// <summary>
        /// EndTime
        /// </summary>
        /// <returns></returns>
        public TimeSpan EndTime
        {
            get { return this.GetTime(41); }
            set { this.Set(41, value); }
        }

        /// <summary>
        /// Reminder time in minutes
        /// </summary>
        /// <returns></returns>
        public int ReminderDur
        {
            get { return this.GetInt32(42); }
            set { this.Set(42, value); }
        }

        /// <summary>
        /// Reminder unit (M = Minuten, H= Stunden, T = Tage)
        /// </summary>
        /// <returns></returns>
        public string ReminderUnit
        {
            get { return this.Get(43); }
            set { this.Set(43, value); }
        }

        /// <summary>
        /// Repetition status no.
        /// </summary>
        /// <returns></returns>
        public Int16 RepetitionStatNo
        {
            get { return this.GetInt16(44); }
            set { this.Set(44, value); }
        }

        /// <summary>
        /// Repetition seq. no.
        /// </summary>
        /// <returns></returns>
        public int RepetitionSeqNo
        {
            get { return this.GetInt32(45); }
            set { this.Set(45, value); }
        }

        /// <summary>
        /// Type
        /// </summary>
        /// <returns></returns>
        [BusinessObjectField("Type")]
        public string Type_
        {
            get { return this.Get(46); }
            set { this.Set(46, value); }
        }

        /// <summary>
        /// Sub-Task
        /// </summary>
        /// <returns></returns>
        [BusinessObjectField("Sub-Task")]
        public bool SubTask
        {
            get { return this.GetBoolean(47); }
            set { this.Set(47, value); }
        }

        /// <summary>
        /// Execution Type
        /// </summary>
        /// <returns></returns>
        public string ExecutionType
        {
            get { return this.Get(48); }
            set { this.Set(48, value); }
        }

        /// <summary>
        /// Execution Format
        /// </summary>
        /// <returns></returns>
        public string ExecutionFormat
        {
            get { return this.Get(49); }
            set { this.Set(49, value); }
        }

        /// <summary>
        /// Contact runtime
        /// </summary>
        /// <returns></returns>
        public Int16 ContactStatNo
        {
            get { return this.GetInt16(50); }
            set { this.Set(50, value); }
        }

        /// <summary>
        /// Contact seq. no.
        /// </summary>
        /// <returns></returns>
        public int ContactSeqNo
        {
            get { return this.GetInt32(51); }
            set { this.Set(51, value); }
        }

        /// <summary>
        /// LinkType
        /// </summary>
        /// <returns></returns>
        public string LinkType
        {
            get { return this.Get(4006); }
            set { this.Set(4006, value); }
        }

        /// <summary>
        /// Link runtime
        /// </summary>
        /// <returns></returns>
        public Int16 LinkStatNo
        {
            get { return this.GetInt16(4007); }
            set { this.Set(4007, value); }
        }

        /// <summary>
        /// Link seq. no.
        /// </summary>
        /// <returns></returns>
        public int LinkSeqNo
        {
            get { return this.GetInt32(4008); }
            set { this.Set(4008, value); }
        }

        /// <summary>
        /// Link pos. no.
        /// </summary>
        /// <returns></returns>
        public Int16 LinkPosNo
        {
            get { return this.GetInt16(55); }
            set { this.Set(55, value); }
        }

        /// <summary>
        /// Value was done in %
        /// </summary>
        /// <returns></returns>
        public double DoneP
        {
            get { return this.GetPercent(56); }
            set { this.Set(56, value); }
        }

        /// <summary>
        /// LinkCurrency
        /// </summary>
        /// <returns></returns>
        public string Currency
        {
            get { return this.Get(4005); }
            set { this.Set(4005, value); }
        }

        /// <summary>
        /// Subject
        /// </summary>
        /// <returns></returns>
        public string Subject
        {
            get { return this.Get(58); }
            set { this.Set(58, value); }
        }

        /// <summary>
        /// PreTask Status No
        /// </summary>
        /// <returns></returns>
        public Int16 PreTaskStatNo
        {
            get { return this.GetInt16(59); }
            set { this.Set(59, value); }
        }

        /// <summary>
        /// PreTask no.
        /// </summary>
        /// <returns></returns>
        public int PreTaskNo
        {
            get { return this.GetInt32(60); }
            set { this.Set(60, value); }
        }

        /// <summary>
        /// Document 1
        /// </summary>
        /// <returns></returns>
        public string Document1
        {
            get { return this.Get(61); }
            set { this.Set(61, value); }
        }

        /// <summary>
        /// Document 2
        /// </summary>
        /// <returns></returns>
        public string Document2
        {
            get { return this.Get(62); }
            set { this.Set(62, value); }
        }

        /// <summary>
        /// Flag if task is still required
        /// </summary>
        /// <returns></returns>
        public bool Todo
        {
            get { return this.GetBoolean(63); }
            set { this.Set(63, value); }
        }

        /// <summary>
        /// Flag if to do is escalated
        /// </summary>
        /// <returns></returns>
        public bool TodoEscal
        {
            get { return this.GetBoolean(64); }
            set { this.Set(64, value); }
        }

        /// <summary>
        /// Date until to do
        /// </summary>
        /// <returns></returns>
        public DateTime TodoUntilDate
        {
            get { return this.GetDate(65); }
            set { this.Set(65, value); }
        }

        /// <summary>
        /// Time until to do
        /// </summary>
        /// <returns></returns>
        public TimeSpan TodoUntilTime
        {
            get { return this.GetTime(66); }
            set { this.Set(66, value); }
        }

        /// <summary>
        /// Flag if reply is required
        /// </summary>
        /// <returns></returns>
        public bool TodoReply
        {
            get { return this.GetBoolean(67); }
            set { this.Set(67, value); }
        }

        /// <summary>
        /// Flag if information is required
        /// </summary>
        /// <returns></returns>
        public bool TodoInform
        {
            get { return this.GetBoolean(68); }
            set { this.Set(68, value); }
        }

        /// <summary>
        /// FreeK1
        /// </summary>
        /// <returns></returns>
        public string FreeK1
        {
            get { return this.Get(69); }
            set { this.Set(69, value); }
        }

        /// <summary>
        /// FreeK2
        /// </summary>
        /// <returns></returns>
        public string FreeK2
        {
            get { return this.Get(70); }
            set { this.Set(70, value); }
        }

        /// <summary>
        /// FreeK3
        /// </summary>
        /// <returns></returns>
        public string FreeK3
        {
            get { return this.Get(71); }
            set { this.Set(71, value); }
        }

        /// <summary>
        /// FreeK4
        /// </summary>
        /// <returns></returns>
        public string FreeK4
        {
            get { return this.Get(72); }
            set { this.Set(72, value); }
        }

        /// <summary>
        /// FreeK5
        /// </summary>
        /// <returns></returns>
        public string FreeK5
        {
            get { return this.Get(73); }
            set { this.Set(73, value); }
        }

        /// <summary>
        /// FreeC1
        /// </summary>
        /// <returns></returns>
        public string FreeC1
        {
            get { return this.Get(74); }
            set { this.Set(74, value); }
        }

        /// <summary>
        /// FreeC2
        /// </summary>
        /// <returns></returns>
        public string FreeC2
        {
            get { return this.Get(75); }
            set { this.Set(75, value); }
        }

        /// <summary>
        /// FreeC3
        /// </summary>
        /// <returns></returns>
        public string FreeC3
        {
            get { return this.Get(76); }
            set { this.Set(76, value); }
        }

        /// <summary>
        /// FreeC4
        /// </summary>
        /// <returns></returns>
        public string FreeC4
        {
            get { return this.Get(77); }
            set { this.Set(77, value); }
        }

        /// <summary>
        /// FreeC5
        /// </summary>
        /// <returns></returns>
        public string FreeC5
        {
            get { return this.Get(78); }
            set { this.Set(78, value); }
        }

        /// <summary>
        /// FreeDec1
        /// </summary>
        /// <returns></returns>
        public double FreeDec1
        {
            get { return this.GetDouble(79); }
            set { this.Set(79, value); }
        }

        /// <summary>
        /// FreeDec2
        /// </summary>
        /// <returns></returns>
        public double FreeDec2
        {
            get { return this.GetDouble(80); }
            set { this.Set(80, value); }
        }

        /// <summary>
        /// FreeDec3
        /// </summary>
        /// <returns></returns>
        public double FreeDec3
        {
            get { return this.GetDouble(81); }
            set { this.Set(81, value); }
        }

        /// <summary>
        /// FreeDec4
        /// </summary>
        /// <returns></returns>
        public double FreeDec4
        {
            get { return this.GetDouble(82); }
            set { this.Set(82, value); }
        }

        /// <summary>
        /// FreeDec5
        /// </summary>
        /// <returns></returns>
        public double FreeDec5
        {
            get { return this.GetDouble(83); }
            set { this.Set(83, value); }
        }

        /// <summary>
        /// FreeN1
        /// </summary>
        /// <returns></returns>
        public int FreeN1
        {
            get { return this.GetInt32(84); }
            set { this.Set(84, value); }
        }

        /// <summary>
        /// FreeN2
        /// </summary>
        /// <returns></returns>
        public int FreeN2
        {
            get { return this.GetInt32(85); }
            set { this.Set(85, value); }
        }

        /// <summary>
        /// FreeN3
        /// </summary>
        /// <returns></returns>
        public int FreeN3
        {
            get { return this.GetInt32(86); }
            set { this.Set(86, value); }
        }

        /// <summary>
        /// FreeN4
        /// </summary>
        /// <returns></returns>
        public int FreeN4
        {
            get { return this.GetInt32(87); }
            set { this.Set(87, value); }
        }

        /// <summary>
        /// FreeN5
        /// </summary>
        /// <returns></returns>
        public int FreeN5
        {
            get { return this.GetInt32(88); }
            set { this.Set(88, value); }
        }

        /// <summary>
        /// FreeP1
        /// </summary>
        /// <returns></returns>
        public double FreeP1
        {
            get { return this.GetPercent(89); }
            set { this.Set(89, value); }
        }

        /// <summary>
        /// FreeP2
        /// </summary>
        /// <returns></returns>
        public double FreeP2
        {
            get { return this.GetPercent(90); }
            set { this.Set(90, value); }
        }

        /// <summary>
        /// FreeP3
        /// </summary>
        /// <returns></returns>
        public double FreeP3
        {
            get { return this.GetPercent(91); }
            set { this.Set(91, value); }
        }

        /// <summary>
        /// FreeP4
        /// </summary>
        /// <returns></returns>
        public double FreeP4
        {
            get { return this.GetPercent(92); }
            set { this.Set(92, value); }
        }

        /// <summary>
        /// FreeP5
        /// </summary>
        /// <returns></returns>
        public double FreeP5
        {
            get { return this.GetPercent(93); }
            set { this.Set(93, value); }
        }

        /// <summary>
        /// FreeD1
        /// </summary>
        /// <returns></returns>
        public DateTime FreeD1
        {
            get { return this.GetDate(94); }
            set { this.Set(94, value); }
        }

        /// <summary>
        /// FreeD2
        /// </summary>
        /// <returns></returns>
        public DateTime FreeD2
        {
            get { return this.GetDate(95); }
            set { this.Set(95, value); }
        }

        /// <summary>
        /// FreeD3
        /// </summary>
        /// <returns></returns>
        public DateTime FreeD3
        {
            get { return this.GetDate(96); }
            set { this.Set(96, value); }
        }

        /// <summary>
        /// FreeD4
        /// </summary>
        /// <returns></returns>
        public DateTime FreeD4
        {
            get { return this.GetDate(97); }
            set { this.Set(97, value); }
        }

        /// <summary>
        /// FreeD5
        /// </summary>
        /// <returns></returns>
        public DateTime FreeD5
        {
            get { return this.GetDate(98); }
            set { this.Set(98, value); }
        }

        /// <summary>
        /// FreeL1
        /// </summary>
        /// <returns></returns>
        public bool FreeL1
        {
            get { return this.GetBoolean(99); }
            set { this.Set(99, value); }
        }

        /// <summary>
        /// FreeL2
        /// </summary>
        /// <returns></returns>
        public bool FreeL2
        {
            get { return this.GetBoolean(100); }
            set { this.Set(100, value); }
        }

        /// <summary>
        /// FreeL3
        /// </summary>
        /// <returns></returns>
        public bool FreeL3
        {
            get { return this.GetBoolean(101); }
            set { this.Set(101, value); }
        }

        /// <summary>
        /// FreeL4
        /// </summary>
        /// <returns></returns>
        public bool FreeL4
        {
            get { return this.GetBoolean(102); }
            set { this.Set(102, value); }
        }

        /// <summary>
        /// FreeL5
        /// </summary>
        /// <returns></returns>
        public bool FreeL5
        {
            get { return this.GetBoolean(103); }
            set { this.Set(103, value); }
        }

        /// <summary>
        /// A12 Task Resource 1
        /// </summary>
        /// <returns></returns>
        public string A12VFreeB1
        {
            get { return this.Get(109); }
            set { this.Set(109, value); }
        }

        /// <summary>
        /// A12 Task Resource 2
        /// </summary>
        /// <returns></returns>
        public string A12VFreeB2
        {
            get { return this.Get(110); }
            set { this.Set(110, value); }
        }

        /// <summary>
        /// A12 Task Resource 3
        /// </summary>
        /// <returns></returns>
        public string A12VFreeB3
        {
            get { return this.Get(111); }
            set { this.Set(111, value); }
        }

        /// <summary>
        /// A12 Task Resource 4
        /// </summary>
        /// <returns></returns>
        public string A12VFreeB4
        {
            get { return this.Get(112); }
            set { this.Set(112, value); }
        }

        /// <summary>
        /// A12 Task Resource 5
        /// </summary>
        /// <returns></returns>
        public string A12VFreeB5
        {
            get { return this.Get(113); }
            set { this.Set(113, value); }
        }

        /// <summary>
        /// Participants
        /// </summary>
        /// <returns></returns>
        public string Participants
        {
            get { return this.Get(114); }
            set { this.Set(114, value); }
        }

        /// <summary>
        /// Link
        /// </summary>
        /// <returns></returns>
        public string Link
        {
            get { return this.Get(115); }
            set { this.Set(115, value); }
        }

        /// <summary>
        /// Contact
        /// </summary>
        /// <returns></returns>
        public string Contact
        {
            get { return this.Get(116); }
            set { this.Set(116, value); }
        }

        /// <summary>
        /// Pre-Task
        /// </summary>
        /// <returns></returns>
        public string PreTask
        {
            get { return this.Get(117); }
            set { this.Set(117, value); }
        }

        /// <summary>
        /// New
        /// </summary>
        /// <returns></returns>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Upd
        /// </summary>
        /// <returns></returns>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }

        #endregion
    }
}
