#pragma warning disable
namespace update.Crm.BusinessObjects
{
    using System;
    using update.Crm.Extensions;
    using update.Crm.Contracts.BusinessObjects;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Business object for info area Todo. 
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
    [BusinessObject("TD")]
    public class Todo : BusinessObjectBase
    {
        /// <summary>The field ids of the info area, by the names the server jobs use.</summary>
        public enum Fields
        {
            MessageOnBehalfOfRepId = 5,
            DateNextExecutionDate = 7,
            TimeNextExecutionTime = 8,
            DateLastExecutionDate = 9,
            TimeLastExecutionTime = 10,
            DatePause = 11,
            TimePause = 12,
            DashboardState = 18,
            StrategyType = 20,
            UserStrategyParameter = 34,
            LinkedRecordModule = 4006
        }

        /// <summary>Initializes a new instance of the <see cref="Todo"/> class.</summary>
        public Todo() 
            : base(BusinessObjectTools.GetInfoAreaService("TD"))
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Todo"/> class.</summary>
        /// <param name="services">Service locator to use when resolving services.</param>
        public Todo(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "TD"), (string)null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Todo"/> class.</summary>
        /// <param name="services">Service locator to use when resolving services.</param>
        /// <param name="recordId">Record Id of record to get.</param>
        /// <remarks>Record Id can be invalid. To get get property IsValid, Reload, Load, Read and all other methods to work the 
        /// object must have a valid record Id.</remarks>
        public Todo(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) 
            : this(BusinessObjectTools.GetInfoAreaService(services, "TD"), recordId)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Todo"/> class.</summary>
        public Todo(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName=null) 
            : base(infoArea, defaultsName)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Todo"/> class.</summary>
        /// <param name="infoArea">Information area service.</param>
        /// <param name="recordId">Record Id of record to get.</param>
        /// <remarks>Record Id can be invalid. To get get property IsValid, Reload, Load, Read and all other methods to work the 
        /// object must have a valid record Id.</remarks>
        public Todo(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Todo"/> class as new.</summary>
        /// <param name="bo"><see cref="BusinessObject"/> base object.</param>
        /// <remarks>New new business object where all properties and implementations are copied from <paramref name="bo"/>,
        /// but the record id of this business object is never valid.</remarks>
        public Todo(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
            : base(bo)
        {
        }

        /// <summary>Create a new instance of this BO.</summary>
        /// <returns>New instance.</returns>
        public override IBusinessObject CreateInstance()
        {
            return new Todo(InfoArea, (string)null);
        }
    
        /// <summary>Group of processor</summary><remarks>Base Column: B_RepGrp</remarks>
        public int RepGrpID { get => this.GetInt32(0, 0); set => this.Set(0, value); }
    
        /// <summary>Order state</summary><remarks>Base Column: AST</remarks>
        public short StatNo { get => this.GetInt16(1); set => this.Set(1, value); }
    
        /// <summary>Sequential number</summary><remarks>Base Column: ASEQNr</remarks>
        public int SeqNo { get => this.GetInt32(2, 0); set => this.Set(2, value); }
    
        /// <summary>Escalate</summary><remarks>Base Column: ESCALATEFLG</remarks>
        public bool Escalate { get => this.GetBoolean(3); set => this.Set(3, value); }
    
        /// <summary>Task type</summary><remarks>Base Column: WVTYP</remarks>
        public string TodoType { get => this.Get(4); set => this.Set(4, value); }
    
        /// <summary>Processor of order</summary><remarks>Base Column: B_AnRep</remarks>
        public int OfRepID { get => this.GetInt32(5, 0); set => this.Set(5, value); }
    
        /// <summary>Process group of the order</summary><remarks>Base Column: B_AnRepGrp</remarks>
        public int OfRepGrpID { get => this.GetInt32(6, 0); set => this.Set(6, value); }
    
        /// <summary>Completion date</summary><remarks>Base Column: FDATE</remarks>
        public DateTime DueDate { get => this.GetDate(7); set => this.Set(7, value); }
    
        /// <summary>Completion time</summary><remarks>Base Column: FTIME</remarks>
        public TimeSpan DueTime { get => this.GetTime(8); set => this.Set(8, value); }
    
        /// <summary>Start date</summary><remarks>Base Column: DATBEG</remarks>
        public DateTime StartDate { get => this.GetDate(9); set => this.Set(9, value); }
    
        /// <summary>Start time</summary><remarks>Base Column: TIMEBEG</remarks>
        public TimeSpan StartTime { get => this.GetTime(10); set => this.Set(10, value); }
    
        /// <summary>End date</summary><remarks>Base Column: DATEND</remarks>
        public DateTime EndDate { get => this.GetDate(11); set => this.Set(11, value); }
    
        /// <summary>End time</summary><remarks>Base Column: TIMEEND</remarks>
        public TimeSpan EndTime { get => this.GetTime(12); set => this.Set(12, value); }
    
        /// <summary>Duration</summary><remarks>Base Column: DURANCE</remarks>
        public int Duration { get => this.GetInt32(13, 0); set => this.Set(13, value); }
    
        /// <summary>Unit</summary><remarks>Base Column: UNIT</remarks>
        public string Unit { get => this.Get(14); set => this.Set(14, value); }
    
        /// <summary>WF Priority</summary><remarks>Base Column: WFPRIO</remarks>
        public int Priority { get => this.GetInt32(15, 0); set => this.Set(15, value); }
    
        /// <summary>Assignment type for status</summary><remarks>Base Column: WFARTTATIG</remarks>
        public string PartType { get => this.Get(16); set => this.Set(16, value); }
    
        /// <summary>Active status for change</summary><remarks>Base Column: WFSTATUS</remarks>
        public string PartStatus { get => this.Get(17); set => this.Set(17, value); }
    
        /// <summary>Execution status</summary><remarks>Base Column: STATUSWF</remarks>
        public string TodoStatus { get => this.Get(18); set => this.Set(18, value); }
    
        /// <summary>Take over StdCaption</summary><remarks>Base Column: CALENDER</remarks>
        public bool Calendar { get => this.GetBoolean(19); set => this.Set(19, value); }
    
        /// <summary>Execution type</summary><remarks>Base Column: WVABHOL</remarks>
        public string ExecutionType { get => this.Get(20); set => this.Set(20, value); }
    
        /// <summary>Execution format</summary><remarks>Base Column: WVWV</remarks>
        public string ExecutionFormat { get => this.Get(21); set => this.Set(21, value); }
    
        /// <summary>FollowUp then compl</summary><remarks>Base Column: WDLMZWL</remarks>
        public bool ExecutionDue { get => this.GetBoolean(22); set => this.Set(22, value); }
    
        /// <summary>Order state Processed then compl</summary><remarks>Base Column: WDLEWL</remarks>
        public bool ExecutionDone { get => this.GetBoolean(23); set => this.Set(23, value); }
    
        /// <summary>Report function</summary><remarks>Base Column: METHODEDG</remarks>
        public string ReportFunction { get => this.Get(24); set => this.Set(24, value); }
    
        /// <summary>take over in archive</summary><remarks>Base Column: IN-ARCHIV</remarks>
        public bool Archive { get => this.GetBoolean(25); set => this.Set(25, value); }
    
        /// <summary>Link type</summary><remarks>Base Column: AW.Link-Typ</remarks>
        public string LinkType { get => this.Get(4006); set => this.Set(4006, value); }
    
        /// <summary>Order state</summary><remarks>Base Column: AW.AstNo</remarks>
        public short LinkStatNo { get => this.GetInt16(4007); set => this.Set(4007, value); }
    
        /// <summary>Sequential number</summary><remarks>Base Column: AW.AseqNO</remarks>
        public int LinkSeqNo { get => this.GetInt32(4008, 0); set => this.Set(4008, value); }
    
        /// <summary>Technical key</summary><remarks>Base Column: tk</remarks>
        public short LinkPosNo { get => this.GetInt16(29); set => this.Set(29, value); }
    
        /// <summary>Mandate</summary><remarks>Base Column: WVZMFALL</remarks>
        public int TenantNo { get => this.GetInt32(4003, 0); set => this.Set(4003, value); }
    
        /// <summary>Escalte to superior</summary><remarks>Base Column: WVESCOVER1</remarks>
        public bool EscaltoSuperior { get => this.GetBoolean(31); set => this.Set(31, value); }
    
        /// <summary>Person Escalate to</summary><remarks>Base Column: WVESCEL1</remarks>
        public int EscaltoID { get => this.GetInt32(32, 0); set => this.Set(32, value); }
    
        /// <summary>Group Escalate to</summary><remarks>Base Column: WVESCEL2</remarks>
        public int EscaltoGrpID { get => this.GetInt32(33, 0); set => this.Set(33, value); }
    
        /// <summary>Text</summary><remarks>Base Column: ASTEXT</remarks>
        public string Text { get => this.Get(34); set => this.Set(34, value); }
    
        /// <summary>Group of processor</summary><remarks>Base Column: GrpName</remarks>
        public string RepGrp { get => this.Get(35); set => this.Set(35, value); }
    
        /// <summary>Processor of order</summary><remarks>Base Column: ARep</remarks>
        public string OfRep { get => this.Get(36); set => this.Set(36, value); }
    
        /// <summary>Process group of the order</summary><remarks>Base Column: AGrName</remarks>
        public string OfRepGrp { get => this.Get(37); set => this.Set(37, value); }
    
        /// <summary>Source</summary><remarks>Base Column: W_Description</remarks>
        public string Link { get => this.Get(38); set => this.Set(38, value); }
    
        /// <summary>Task</summary><remarks>Base Column: Subject</remarks>
        public string Subject { get => this.Get(39); set => this.Set(39, value); }
    
        /// <summary>Person Escalate to</summary><remarks>Base Column: WVESCEL1RU</remarks>
        public string Escalto { get => this.Get(40); set => this.Set(40, value); }
    
        /// <summary>Group Escalate to</summary><remarks>Base Column: WVESCEL2RU</remarks>
        public string EscaltoGrp { get => this.Get(41); set => this.Set(41, value); }
    
        /// <summary>New</summary><remarks>Base Column: N</remarks>
        public DateTime New { get => this.GetDate(4010); set => this.Set(4010, value); }
    
        /// <summary>Update</summary><remarks>Base Column: U</remarks>
        public DateTime Upd { get => this.GetDate(4011); set => this.Set(4011, value); }
    
        /// <summary>Deleted</summary><remarks>Base Column: DelCD</remarks>
        public bool DelCd { get => this.GetBoolean(4013); set => this.Set(4013, value); }
    
        /// <summary>User</summary><remarks>Base Column: AST</remarks>
        public short Astnr { get => this.GetInt16(4012); set => this.Set(4012, value); }
    
        /// <summary>Deletion marker</summary><remarks>Base Column: CM-FLAG</remarks>
        public bool CmCd { get => this.GetBoolean(4014); set => this.Set(4014, value); }
    
        /// <summary>Task status</summary><remarks>Base Column: WVASTSV</remarks>
        public short TodoStatNo { get => this.GetInt16(47); set => this.Set(47, value); }
    
        /// <summary>Task sequential number</summary><remarks>Base Column: WV ASEQNR</remarks>
        public int TodoSeqNo { get => this.GetInt32(48, 0); set => this.Set(48, value); }
    
        /// <summary>Task</summary><remarks>Base Column: WW,TIBWWSUB FROM WV.WVAST</remarks>
        [BusinessObjectField("Todo")]
        public string Todo_ { get => this.Get(49); set => this.Set(49, value); }
    
        /// <summary>New hour</summary><remarks>Base Column: N-TIME</remarks>
        public TimeSpan NewTime { get => this.GetTime(4015); set => this.Set(4015, value); }
    
        /// <summary>Update hour</summary><remarks>Base Column: U-Time</remarks>
        public TimeSpan UpdTime { get => this.GetTime(4016); set => this.Set(4016, value); }
    }
}
#pragma warning restore
