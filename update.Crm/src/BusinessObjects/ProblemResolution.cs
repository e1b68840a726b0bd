using System;

using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;

using update.Crm.BusinessObjects;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("KM")]
    public class ProblemResolution : BusinessObjectBase
    {
        #region Construction

        public ProblemResolution() : base(BusinessObjectTools.GetInfoAreaService("KM")) { }

        public ProblemResolution(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "KM"), null) { }

        public ProblemResolution(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "KM"), recordId) { }

        public ProblemResolution(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        public ProblemResolution(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }

        public ProblemResolution(IBusinessObject bo) : base(bo) { }


        public override IBusinessObject CreateInstance()
        {
            return new ProblemResolution(InfoArea, null);
        }

        #endregion

        #region Data elements

        public Int16 CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        } 

        public Int32 CoNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        } 

        public Int16 PeGrp
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        } 

        public Int32 PeNo
        {
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        } 

        public String ProblemGroup
        {
            get { return Get(4) ; }
            set { Set(4,value); }
        } 

        public String Problem
        {
            get { return Get(5) ; }
            set { Set(5,value); }
        } 

        public Int16 StatNo
        {
            get { return this.GetInt16(6); }
            set { this.Set(6, value); }
        } 

        public Int32 SeqNo
        {
            get { return this.GetInt32(7); }
            set { this.Set(7, value); }
        } 

        public DateTime Date
        {
            get { return this.GetDate(8); }
            set { this.Set(8, value); }
        } 

        public Int32 CreatedByID
        {
            get { return this.GetInt32(9); }
            set { this.Set(9, value); }
        } 

        public Int32 ProcessedByID
        {
            get { return this.GetInt32(10); }
            set { this.Set(10, value); }
        } 

        public Int32 CompletedByID
        {
            get { return this.GetInt32(11); }
            set { this.Set(11, value); }
        } 

        public String Document1
        {
            get { return Get(12) ; }
            set { Set(12,value); }
        } 

        public String Document2
        {
            get { return Get(13) ; }
            set { Set(13,value); }
        } 

        public String Text
        {
            get { return Get(14) ; }
            set { Set(14,value); }
        } 

        public String FreeK1
        {
            get { return Get(15) ; }
            set { Set(15,value); }
        } 

        public String FreeK2
        {
            get { return Get(16) ; }
            set { Set(16,value); }
        } 

        public String FreeK3
        {
            get { return Get(17) ; }
            set { Set(17,value); }
        } 

        public String FreeK4
        {
            get { return Get(18) ; }
            set { Set(18,value); }
        } 

        public String FreeK5
        {
            get { return Get(19) ; }
            set { Set(19,value); }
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

        public Boolean DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        } 

        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        } 

        public Boolean CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        } 

        public String Status
        {
            get { return Get(25) ; }
            set { Set(25,value); }
        } 

        public String FreeC1
        {
            get { return Get(31) ; }
            set { Set(31,value); }
        } 

        public String FreeC2
        {
            get { return Get(32) ; }
            set { Set(32,value); }
        } 

        public String FreeC3
        {
            get { return Get(33) ; }
            set { Set(33,value); }
        } 

        public Int32 FreeN1
        {
            get { return this.GetInt32(34); }
            set { this.Set(34, value); }
        } 

        public Int32 FreeN2
        {
            get { return this.GetInt32(35); }
            set { this.Set(35, value); }
        } 

        public Int32 FreeN3
        {
            get { return this.GetInt32(36); }
            set { this.Set(36, value); }
        } 

        public DateTime FreeD1
        {
            get { return this.GetDate(37); }
            set { this.Set(37, value); }
        } 

        public DateTime FreeD2
        {
            get { return this.GetDate(38); }
            set { this.Set(38, value); }
        } 

        public DateTime FreeD3
        {
            get { return this.GetDate(39); }
            set { this.Set(39, value); }
        } 

        public Boolean FreeL1
        {
            get { return this.GetBoolean(40); }
            set { this.Set(40, value); }
        } 

        public Boolean FreeL2
        {
            get { return this.GetBoolean(41); }
            set { this.Set(41, value); }
        } 

        public Boolean FreeL3
        {
            get { return this.GetBoolean(42); }
            set { this.Set(42, value); }
        } 

        public Double FreeDec1
        {
            get { return this.GetDouble(43); }
            set { this.Set(43, value); }
        } 

        public Double FreeDec2
        {
            get { return this.GetDouble(44); }
            set { this.Set(44, value); }
        } 

        public Double FreeDec3
        {
            get { return this.GetDouble(45); }
            set { this.Set(45, value); }
        } 

        public Int32 CreatedByGrpID
        {
            get { return this.GetInt32(46); }
            set { this.Set(46, value); }
        } 

        public Int32 ProcessedByGrpID
        {
            get { return this.GetInt32(47); }
            set { this.Set(47, value); }
        } 

        public Int32 CompletedByGrpID
        {
            get { return this.GetInt32(48); }
            set { this.Set(48, value); }
        } 

        public String CreatedBy
        {
            get { return Get(49) ; }
            set { Set(49,value); }
        } 

        public String ProcessedBy
        {
            get { return Get(50) ; }
            set { Set(50,value); }
        } 

        public String CompletedBy
        {
            get { return Get(51) ; }
            set { Set(51,value); }
        } 

        public String CreatedByGrp
        {
            get { return Get(52) ; }
            set { Set(52,value); }
        } 

        public String ProcessedByGrp
        {
            get { return Get(53) ; }
            set { Set(53,value); }
        } 

        public String CompletedByGrp
        {
            get { return Get(54) ; }
            set { Set(54,value); }
        } 

        public DateTime CreationDate
        {
            get { return this.GetDate(55); }
            set { this.Set(55, value); }
        } 

        public TimeSpan CreationTime
        {
            get { return this.GetTime(56); }
            set { this.Set(56, value); }
        } 

        public DateTime DueDate
        {
            get { return this.GetDate(57); }
            set { this.Set(57, value); }
        } 

        public TimeSpan DueTime
        {
            get { return this.GetTime(58); }
            set { this.Set(58, value); }
        } 

        public DateTime CompletionDate
        {
            get { return this.GetDate(59); }
            set { this.Set(59, value); }
        } 

        public TimeSpan CompletionTime
        {
            get { return this.GetTime(60); }
            set { this.Set(60, value); }
        } 

        public String Priority
        {
            get { return Get(61) ; }
            set { Set(61,value); }
        } 

        public String ProblemDescription
        {
            get { return Get(62) ; }
            set { Set(62,value); }
        } 

        public String Reason
        {
            get { return Get(63) ; }
            set { Set(63,value); }
        } 

        public String Resolution
        {
            get { return Get(64) ; }
            set { Set(64,value); }
        } 

        public String ServiceLevel
        {
            get { return Get(65) ; }
            set { Set(65,value); }
        } 

        public String TicketType
        {
            get { return Get(66) ; }
            set { Set(66,value); }
        } 

        public String LinkType
        {
            get { return Get(4006) ; }
            set { Set(4006,value); }
        } 

        public Int16 LinkStatNo
        {
            get { return this.GetInt16(4007); }
            set { this.Set(4007, value); }
        } 

        public Int32 LinkSeqNo
        {
            get { return this.GetInt32(4008); }
            set { this.Set(4008, value); }
        } 

        public String Link
        {
            get { return Get(70) ; }
            set { Set(70,value); }
        } 

        public Int16 ProblemResolutionStatNo
        {
            get { return this.GetInt16(71); }
            set { this.Set(71, value); }
        } 

        public Int32 ProblemResolutionSeqNo
        {
            get { return this.GetInt32(72); }
            set { this.Set(72, value); }
        }

        /// <summary>
        /// The wrapper fixing the mismatch between the data element name 
        /// and the business object extension name.
        /// </summary>
        [BusinessObjectField("ProblemResolution")]
        public String ProblemResolution_
        {
            get { return Get(73) ; }
            set { Set(73,value); }
        } 

        public Int32 RepID
        {
            get { return this.GetInt32(74); }
            set { this.Set(74, value); }
        } 

        public Int32 RepGrpID
        {
            get { return this.GetInt32(75); }
            set { this.Set(75, value); }
        } 

        public String Rep
        {
            get { return Get(76) ; }
            set { Set(76,value); }
        } 

        public String RepGrp
        {
            get { return Get(77) ; }
            set { Set(77,value); }
        } 

        public Boolean ToDoEscal
        {
            get { return this.GetBoolean(78); }
            set { this.Set(78, value); }
        } 

        public DateTime ToDoUntilDate
        {
            get { return this.GetDate(79); }
            set { this.Set(79, value); }
        } 

        public TimeSpan ToDoUntilTime
        {
            get { return this.GetTime(80); }
            set { this.Set(80, value); }
        } 

        public Int16 CoGrp2
        {
            get { return this.GetInt16(81); }
            set { this.Set(81, value); }
        } 

        public Int32 CoNo2
        {
            get { return this.GetInt32(82); }
            set { this.Set(82, value); }
        } 

        public Int16 PeGrp2
        {
            get { return this.GetInt16(83); }
            set { this.Set(83, value); }
        } 

        public Int32 PeNo2
        {
            get { return this.GetInt32(84); }
            set { this.Set(84, value); }
        } 

        public String Company2
        {
            get { return Get(85) ; }
            set { Set(85,value); }
        } 

        public String Person2
        {
            get { return Get(86) ; }
            set { Set(86,value); }
        } 

        public Int32 TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
        } 

        public String No
        {
            get { return Get(88) ; }
            set { Set(88,value); }
        } 

        public String Title
        {
            get { return Get(90) ; }
            set { Set(90,value); }
        } 

        public String Company
        {
            get { return Get(91) ; }
            set { Set(91,value); }
        } 

        public String Person
        {
            get { return Get(92) ; }
            set { Set(92,value); }
        } 

        public Int16 CoGrp3
        {
            get { return this.GetInt16(93); }
            set { this.Set(93, value); }
        } 

        public Int32 CoNo3
        {
            get { return this.GetInt32(94); }
            set { this.Set(94, value); }
        } 

        public Int16 PeGrp3
        {
            get { return this.GetInt16(95); }
            set { this.Set(95, value); }
        } 

        public Int32 PeNo3
        {
            get { return this.GetInt32(96); }
            set { this.Set(96, value); }
        } 

        public String Company3
        {
            get { return Get(97) ; }
            set { Set(97,value); }
        } 

        public String Person3
        {
            get { return Get(98) ; }
            set { Set(98,value); }
        } 

        public Int16 CoGrp4
        {
            get { return this.GetInt16(100); }
            set { this.Set(100, value); }
        } 

        public Int32 CoNo4
        {
            get { return this.GetInt32(101); }
            set { this.Set(101, value); }
        } 

        public Int16 PeGrp4
        {
            get { return this.GetInt16(102); }
            set { this.Set(102, value); }
        } 

        public Int32 PeNo4
        {
            get { return this.GetInt32(103); }
            set { this.Set(103, value); }
        } 

        public String Company4
        {
            get { return Get(104) ; }
            set { Set(104,value); }
        } 

        public String Person4
        {
            get { return Get(105) ; }
            set { Set(105,value); }
        } 

        public String ErrorCode
        {
            get { return Get(106) ; }
            set { Set(106,value); }
        } 

        public DateTime ContractBeginDate
        {
            get { return this.GetDate(107); }
            set { this.Set(107, value); }
        } 

        public DateTime ContractEndDate
        {
            get { return this.GetDate(108); }
            set { this.Set(108, value); }
        } 

        public Int32 ResponseTimeSLA
        {
            get { return this.GetInt32(109); }
            set { this.Set(109, value); }
        } 

        public String ResponseTimeUnitSLA
        {
            get { return Get(110) ; }
            set { Set(110,value); }
        } 

        public String ServiceContract
        {
            get { return Get(111) ; }
            set { Set(111,value); }
        } 

        public Int32 AccountManagerID
        {
            get { return this.GetInt32(112); }
            set { this.Set(112, value); }
        } 

        public Int32 AccountManagerGrpID
        {
            get { return this.GetInt32(113); }
            set { this.Set(113, value); }
        } 

        public String AccountManager
        {
            get { return Get(114) ; }
            set { Set(114,value); }
        } 

        public String AccountManagerGrp
        {
            get { return Get(115) ; }
            set { Set(115,value); }
        } 

        public Boolean EscalateTasks
        {
            get { return this.GetBoolean(116); }
            set { this.Set(116, value); }
        } 

        public Int32 ServiceDuration
        {
            get { return this.GetInt32(117); }
            set { this.Set(117, value); }
        } 

        public String ServiceDurationUnit
        {
            get { return Get(118) ; }
            set { Set(118,value); }
        } 

        public String SocCommLayer
        {
            get { return Get(119) ; }
            set { Set(119,value); }
        } 

        public String GuidTwist
        {
            get { return Get(120) ; }
            set { Set(120,value); }
        } 

        public Boolean CreatedFromTwist
        {
            get { return this.GetBoolean(121); }
            set { this.Set(121, value); }
        } 

        public String CommunityStage
        {
            get { return Get(122) ; }
            set { Set(122,value); }
        } 

        public Int16 ProblemResolution2StatNo
        {
            get { return this.GetInt16(123); }
            set { this.Set(123, value); }
        } 

        public Int32 ProblemResolution2SeqNo
        {
            get { return this.GetInt32(124); }
            set { this.Set(124, value); }
        } 

        public String ProblemResolution2
        {
            get { return Get(125) ; }
            set { Set(125,value); }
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

        #endregion
    }
}
