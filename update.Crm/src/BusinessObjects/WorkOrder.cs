#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

#endregion

namespace update.Crm.BusinessObjects
{
    // ReSharper disable PossibleInvalidOperationException
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("AF")]
    public class WorkOrder : BusinessObjectBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="WorkOrder" /> class.
        /// </summary>
        public WorkOrder()
            : base(BusinessObjectTools.GetInfoAreaService("AF"))
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WorkOrder" /> class.
        /// </summary>
        public WorkOrder(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AF"), (string)null)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WorkOrder" /> class.
        /// </summary>
        public WorkOrder(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AF"), recordId)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WorkOrder" /> class.
        /// </summary>
        public WorkOrder(Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WorkOrder" /> class.
        /// </summary>
        public WorkOrder(Contracts.InfoAreaServices.IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WorkOrder" /> class.
        /// </summary>
        public WorkOrder(IBusinessObject bo)
            : base(bo)
        {
        }

        /// <inheritdoc />
        public override IBusinessObject CreateInstance()
        {
            return new WorkOrder(InfoArea);
        }

        /// <summary>
        ///     Company Group
        /// </summary>
        public short CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        ///     Company Number
        /// </summary>
        public int CoNo
        {
            get { return this.GetInt32(1, 0); }
            set { this.Set(1, value); }
        }

        /// <summary>
        ///     Person Group
        /// </summary>
        public short PeGrp
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        ///     Person Number
        /// </summary>
        public int PeNo
        {
            get { return this.GetInt32(3, 0); }
            set { this.Set(3, value); }
        }

        /// <summary>
        ///     Sales Status Number
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        ///     Sequence Number
        /// </summary>
        public int SeqNo
        {
            get { return this.GetInt32(5, 0); }
            set { this.Set(5, value); }
        }

        /// <summary>
        ///     Sales Status - Act./Evt
        /// </summary>
        public short ActivityStatNo
        {
            get { return this.GetInt16(6); }
            set { this.Set(6, value); }
        }

        /// <summary>
        ///     Sequence No - Act./Evt
        /// </summary>
        public int ActivitySeqNo
        {
            get { return this.GetInt32(7, 0); }
            set { this.Set(7, value); }
        }

        /// <summary>
        ///     WorkOrderStart
        /// </summary>
        public DateTime WorkOrderStart
        {
            get { return this.GetDate(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        ///     WorkOrderEnd
        /// </summary>
        public DateTime WorkOrderEnd
        {
            get { return this.GetDate(9); }
            set { this.Set(9, value); }
        }

        /// <summary>
        ///     WorkOrderType
        /// </summary>
        public string WorkOrderType
        {
            get { return Get(10); }
            set { Set(10, value); }
        }

        /// <summary>
        ///     WorkOrderFormat
        /// </summary>
        public string WorkOrderFormat
        {
            get { return Get(11); }
            set { Set(11, value); }
        }

        /// <summary>
        ///     Priority
        /// </summary>
        public string Priority
        {
            get { return Get(12); }
            set { Set(12, value); }
        }

        /// <summary>
        ///     Processed by (ID)
        /// </summary>
        public int ProcessedByID
        {
            get { return this.GetInt32(13, 0); }
            set { this.Set(13, value); }
        }

        /// <summary>
        ///     WorkOrderGroup (ID)
        /// </summary>
        public int WorkOrderGroupID
        {
            get { return this.GetInt32(14, 0); }
            set { this.Set(14, value); }
        }

        /// <summary>
        ///     Done (closed)
        /// </summary>
        public bool Done
        {
            get { return this.GetBoolean(15); }
            set { this.Set(15, value); }
        }

        /// <summary>
        ///     Date done
        /// </summary>
        public DateTime DoneDate
        {
            get { return this.GetDate(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        ///     Completed by (ID)
        /// </summary>
        public int CompletedByID
        {
            get { return this.GetInt32(17, 0); }
            set { this.Set(17, value); }
        }

        /// <summary>
        ///     Costs
        /// </summary>
        public double Costs
        {
            get { return this.GetDouble(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        ///     Currency
        /// </summary>
        public string Currency
        {
            get { return Get(4005); }
            set { Set(4005, value); }
        }

        /// <summary>
        ///     Activity
        /// </summary>
        public string Activity
        {
            get { return Get(20); }
            set { Set(20, value); }
        }

        /// <summary>
        ///     Level
        /// </summary>
        public short Level
        {
            get { return this.GetInt16(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        ///     Chronology
        /// </summary>
        public string Text
        {
            get { return Get(23); }
            set { Set(23, value); }
        }

        /// <summary>
        ///     Free Keyword 1
        /// </summary>
        public string FreeK1
        {
            get { return Get(24); }
            set { Set(24, value); }
        }

        /// <summary>
        ///     Free Keyword 2
        /// </summary>
        public string FreeK2
        {
            get { return Get(25); }
            set { Set(25, value); }
        }

        /// <summary>
        ///     Free Keyword 3
        /// </summary>
        public string FreeK3
        {
            get { return Get(26); }
            set { Set(26, value); }
        }

        /// <summary>
        ///     Free Classif. 1
        /// </summary>
        public string FreeC1
        {
            get { return Get(27); }
            set { Set(27, value); }
        }

        /// <summary>
        ///     Free Classif. 2
        /// </summary>
        public string FreeC2
        {
            get { return Get(28); }
            set { Set(28, value); }
        }

        /// <summary>
        ///     Freies Klassifikationsfeld Nr. 3
        /// </summary>
        public string FreeC3
        {
            get { return Get(29); }
            set { Set(29, value); }
        }

        /// <summary>
        ///     Free Dezimal 1
        /// </summary>
        public double FreeDec1
        {
            get { return this.GetDouble(30); }
            set { this.Set(30, value); }
        }

        /// <summary>
        ///     Free Dezimal 2
        /// </summary>
        public double FreeDec2
        {
            get { return this.GetDouble(31); }
            set { this.Set(31, value); }
        }

        /// <summary>
        ///     Free Dezimal 3
        /// </summary>
        public double FreeDec3
        {
            get { return this.GetDouble(32); }
            set { this.Set(32, value); }
        }

        /// <summary>
        ///     Free numeric 1
        /// </summary>
        public int FreeN1
        {
            get { return this.GetInt32(33, 0); }
            set { this.Set(33, value); }
        }

        /// <summary>
        ///     Free numeric 2
        /// </summary>
        public int FreeN2
        {
            get { return this.GetInt32(34, 0); }
            set { this.Set(34, value); }
        }

        /// <summary>
        ///     Free numeric 3
        /// </summary>
        public int FreeN3
        {
            get { return this.GetInt32(35, 0); }
            set { this.Set(35, value); }
        }

        /// <summary>
        ///     Free Percentage 1
        /// </summary>
        public double FreeP1
        {
            get { return this.GetPercent(36, 0d); }
            set { this.Set(36, value); }
        }

        /// <summary>
        ///     Free Percentage 2
        /// </summary>
        public double FreeP2
        {
            get { return this.GetPercent(37, 0d); }
            set { this.Set(37, value); }
        }

        /// <summary>
        ///     Freies Prozentfeld Nr. 3
        /// </summary>
        public double FreeP3
        {
            get { return this.GetPercent(38, 0d); }
            set { this.Set(38, value); }
        }

        /// <summary>
        ///     Free Date 1
        /// </summary>
        public DateTime FreeD1
        {
            get { return this.GetDate(39); }
            set { this.Set(39, value); }
        }

        /// <summary>
        ///     Free Date 2
        /// </summary>
        public DateTime FreeD2
        {
            get { return this.GetDate(40); }
            set { this.Set(40, value); }
        }

        /// <summary>
        ///     Free date 3
        /// </summary>
        public DateTime FreeD3
        {
            get { return this.GetDate(41); }
            set { this.Set(41, value); }
        }

        /// <summary>
        ///     Yes/No
        /// </summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(42); }
            set { this.Set(42, value); }
        }

        /// <summary>
        ///     Freies Yes/No-Feld Nr. 2
        /// </summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(43); }
            set { this.Set(43, value); }
        }

        /// <summary>
        ///     Freies Feld Yes/No Nr. 3
        /// </summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(44); }
            set { this.Set(44, value); }
        }

        /// <summary>
        ///     Company
        /// </summary>
        public string Company
        {
            get { return Get(48); }
            set { Set(48, value); }
        }

        /// <summary>
        ///     Person
        /// </summary>
        public string Person
        {
            get { return Get(49); }
            set { Set(49, value); }
        }

        /// <summary>
        ///     Act. - text
        /// </summary>
        public string ActivityText
        {
            get { return Get(50); }
            set { Set(50, value); }
        }

        /// <summary>
        ///     Costs
        /// </summary>
        public string AF2VCosts
        {
            get { return Get(51); }
            set { Set(51, value); }
        }

        /// <summary>
        ///     No template: AF2VFreeB1
        /// </summary>
        public string AF2VFreeB1
        {
            get { return Get(52); }
            set { Set(52, value); }
        }

        /// <summary>
        ///     No template: AF2VFreeB2
        /// </summary>
        public string AF2VFreeB2
        {
            get { return Get(53); }
            set { Set(53, value); }
        }

        /// <summary>
        ///     No template: AF2VFreeB3
        /// </summary>
        public string AF2VFreeB3
        {
            get { return Get(54); }
            set { Set(54, value); }
        }

        /// <summary>
        ///     Created on
        /// </summary>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        ///     Date changed
        /// </summary>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        ///     Mark record for deletion
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        ///     Record num. of change
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        ///     Confirm duplicate installation
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        ///     Activity Responsible SH
        /// </summary>
        public string ActR1
        {
            get { return Get(60); }
            set { Set(60, value); }
        }

        /// <summary>
        ///     Activity Responsible FL
        /// </summary>
        public string ActR2
        {
            get { return Get(61); }
            set { Set(61, value); }
        }

        /// <summary>
        ///     Activity Responsible US
        /// </summary>
        public string ActR3
        {
            get { return Get(62); }
            set { Set(62, value); }
        }

        /// <summary>
        ///     ACT. MANAGER
        /// </summary>
        public string ActR4
        {
            get { return Get(63); }
            set { Set(63, value); }
        }

        /// <summary>
        ///     PERSON WITH TICKET
        /// </summary>
        public string ActR5
        {
            get { return Get(64); }
            set { Set(64, value); }
        }

        /// <summary>
        ///     Processed by (group) (ID)
        /// </summary>
        public int ProcessedByGrpID
        {
            get { return this.GetInt32(65, 0); }
            set { this.Set(65, value); }
        }

        /// <summary>
        ///     Completed by (group) (ID)
        /// </summary>
        public int CompletedByGrpID
        {
            get { return this.GetInt32(66, 0); }
            set { this.Set(66, value); }
        }

        /// <summary>
        ///     Edited by
        /// </summary>
        public string ProcessedBy
        {
            get { return Get(67); }
            set { Set(67, value); }
        }

        /// <summary>
        ///     Completed by
        /// </summary>
        public string CompletedBy
        {
            get { return Get(68); }
            set { Set(68, value); }
        }

        /// <summary>
        ///     Edited by (group)
        /// </summary>
        public string ProcessedByGrp
        {
            get { return Get(69); }
            set { Set(69, value); }
        }

        /// <summary>
        ///     Completed by (group)
        /// </summary>
        public string CompletedByGrp
        {
            get { return Get(70); }
            set { Set(70, value); }
        }

        /// <summary>
        ///     AF2VDocument1
        /// </summary>
        public string Document1
        {
            get { return Get(71); }
            set { Set(71, value); }
        }

        /// <summary>
        ///     AF2VDocument2
        /// </summary>
        public string Document2
        {
            get { return Get(72); }
            set { Set(72, value); }
        }

        /// <summary>
        ///     AF2VSURVQUEST
        /// </summary>
        public string SurvQuest
        {
            get { return Get(73); }
            set { Set(73, value); }
        }

        /// <summary>
        ///     AF2VSURVDATE
        /// </summary>
        public DateTime SurvDate
        {
            get { return this.GetDate(74); }
            set { this.Set(74, value); }
        }

        /// <summary>
        ///     AF2VTODO
        /// </summary>
        public bool Todo
        {
            get { return this.GetBoolean(75); }
            set { this.Set(75, value); }
        }

        /// <summary>
        ///     AF2VMANDWORDERRED
        /// </summary>
        public bool MandWorkOrd
        {
            get { return this.GetBoolean(76); }
            set { this.Set(76, value); }
        }

        /// <summary>
        ///     WorkOrderGroup
        /// </summary>
        public string WorkOrderGroup
        {
            get { return Get(77); }
            set { Set(77, value); }
        }

        /// <summary>
        ///     Ref-Activity
        /// </summary>
        [BusinessObjectFieldAttribute("Ref-Activity")]
        public string RefActivity
        {
            get { return Get(78); }
            set { Set(78, value); }
        }

        /// <summary>
        ///     Sales Status - Campaign
        /// </summary>
        public short CampaignStatNo
        {
            get { return this.GetInt16(79); }
            set { this.Set(79, value); }
        }

        /// <summary>
        ///     Sequence Number - Campaign
        /// </summary>
        public int CampaignSeqNo
        {
            get { return this.GetInt32(80, 0); }
            set { this.Set(80, value); }
        }

        /// <summary>
        ///     Campaign
        /// </summary>
        public string Campaign
        {
            get { return Get(81); }
            set { Set(81, value); }
        }

        /// <summary>
        ///     Sales Status - Questionnaire
        /// </summary>
        public short QuestionnaireStatNo
        {
            get { return this.GetInt16(82); }
            set { this.Set(82, value); }
        }

        /// <summary>
        ///     Sequence Number - Questionnaire
        /// </summary>
        public int QuestionnaireSeqNo
        {
            get { return this.GetInt32(83, 0); }
            set { this.Set(83, value); }
        }

        /// <summary>
        ///     Sales Status - Sales Stage
        /// </summary>
        public short SalesCycleStatNo
        {
            get { return this.GetInt16(84); }
            set { this.Set(84, value); }
        }

        /// <summary>
        ///     Sequence Number - Sales Stage
        /// </summary>
        public int SalesCycleSeqNo
        {
            get { return this.GetInt32(85, 0); }
            set { this.Set(85, value); }
        }

        /// <summary>
        ///     Sales Stage
        /// </summary>
        public string SalesCycle
        {
            get { return Get(86); }
            set { Set(86, value); }
        }

        /// <summary>
        ///     Create at
        /// </summary>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        ///     Time changed
        /// </summary>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
