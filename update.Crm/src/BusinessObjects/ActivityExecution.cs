namespace update.Crm.BusinessObjects
{
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Catalogs;
    using update.Crm.Extensions;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("AD")]
    public class ActivityExecution : BusinessObjects.BusinessObjectBase
    {
        public bool IsRecurring
        {
            get
            {
                switch (this.GetExecutionType())
                {
                    case ActivityExecutionType.RepeatEveryMinutes:
                    case ActivityExecutionType.RepeatEveryHours:
                    case ActivityExecutionType.RepeatEveryDays:
                    case ActivityExecutionType.RepeatEveryMonths:
                    case ActivityExecutionType.RepeatEveryYears:
                    case ActivityExecutionType.RepeatEveryWorkdays:
                        return true;
                    default:
                        return this.GetInt32(Infrastructure.Data.DataField.ADFrequency) > 0; // ie "täglich alle x Monate/Wochen"
                }
            }
        }

        public ActivityExecutionType GetExecutionType()
        {
            return (ActivityExecutionType)this.GetInt32(Infrastructure.Data.DataField.ADExecutionType);
        }

        public ActivityExecution() : base(Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("AD")) { }
        public ActivityExecution(IServiceLocator services) : this(Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "AD"), defaultsName: null) { }
        public ActivityExecution(IServiceLocator services, RecordId recordId) : this(Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "AD"), recordId) { }
        public ActivityExecution(IInfoAreaService infoArea, String defaultsName = null) : base(infoArea, defaultsName) { }
        public ActivityExecution(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public ActivityExecution(Contracts.BusinessObjects.IBusinessObject bo) : base(bo) { }

        public override Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new ActivityExecution(InfoArea, defaultsName: null);
        }

        public Int16 ActivityStatNo
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADRelNo);
            set => this.Set(Infrastructure.Data.DataField.ADRelNo, value);
        }

        public Int32 ActivitySeqNo
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADRelSeqNo);
            set => this.Set(Infrastructure.Data.DataField.ADRelSeqNo, value);
        }

        public String ExecutionType
        {
            get => this.Get(Infrastructure.Data.DataField.ADExecutionType);
            set => this.Set(Infrastructure.Data.DataField.ADExecutionType, value);
        }

        public String ActivityFormat
        {
            get => this.Get(Infrastructure.Data.DataField.ADActivityFormat);
            set => this.Set(Infrastructure.Data.DataField.ADActivityFormat, value);
        }

        public Boolean AutoStart
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADAutoStart);
            set => this.Set(Infrastructure.Data.DataField.ADAutoStart, value);
        }

        public Int16 StationNo
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADStationNo);
            set => this.Set(Infrastructure.Data.DataField.ADStationNo, value);
        }

        public Int32 RepID
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADRepID);
            set => this.Set(Infrastructure.Data.DataField.ADRepID, value);
        }

        public Boolean ActivityLogfile
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADActivityLogfile);
            set => this.Set(Infrastructure.Data.DataField.ADActivityLogfile, value);
        }

        public Int32 MaxPackageSize
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADMaxPackageSize);
            set => this.Set(Infrastructure.Data.DataField.ADMaxPackageSize, value);
        }

        public Int32 PackageNo
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADPackageNo);
            set => this.Set(Infrastructure.Data.DataField.ADPackageNo, value);
        }

        public String Unit
        {
            get => this.Get(Infrastructure.Data.DataField.ADUnit);
            set => this.Set(Infrastructure.Data.DataField.ADUnit, value);
        }

        public Int16 Frequency
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADFrequency);
            set => this.Set(Infrastructure.Data.DataField.ADFrequency, value);
        }

        public Int16 DayofMonth
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADDayofMonth);
            set => this.Set(Infrastructure.Data.DataField.ADDayofMonth, value);
        }

        public TimeSpan TimeStart
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADTimeStart);
            set => this.Set(Infrastructure.Data.DataField.ADTimeStart, value);
        }

        public TimeSpan TimeEnd
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADTimeEnd);
            set => this.Set(Infrastructure.Data.DataField.ADTimeEnd, value);
        }

        public String Status
        {
            get => this.Get(Infrastructure.Data.DataField.ADStatus);
            set => this.Set(Infrastructure.Data.DataField.ADStatus, value);
        }

        public DateTime StartDate
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADStartDate);
            set => this.Set(Infrastructure.Data.DataField.ADStartDate, value);
        }

        public TimeSpan StartTime
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADStartTime);
            set => this.Set(Infrastructure.Data.DataField.ADStartTime, value);
        }

        public DateTime DateNextStep
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADfDateNextStep);
            set => this.Set(Infrastructure.Data.DataField.ADfDateNextStep, value);
        }

        public TimeSpan TimeNextStep
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADfTimeNextStep);
            set => this.Set(Infrastructure.Data.DataField.ADfTimeNextStep, value);
        }

        public Boolean StartSelection
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADStartSelection);
            set => this.Set(Infrastructure.Data.DataField.ADStartSelection, value);
        }

        public String Database
        {
            get => this.Get(Infrastructure.Data.DataField.ADDatabase);
            set => this.Set(Infrastructure.Data.DataField.ADDatabase, value);
        }

        public String Format
        {
            get => this.Get(Infrastructure.Data.DataField.ADFormat);
            set => this.Set(Infrastructure.Data.DataField.ADFormat, value);
        }

        public Int32 SelUserID
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADSelUserID);
            set => this.Set(Infrastructure.Data.DataField.ADSelUserID, value);
        }

        public String SelUserName
        {
            get => this.Get(Infrastructure.Data.DataField.ADSelUserName);
            set => this.Set(Infrastructure.Data.DataField.ADSelUserName, value);
        }

        public DateTime DateSelExecuted
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADSelExecutedDate);
            set => this.Set(Infrastructure.Data.DataField.ADSelExecutedDate, value);
        }

        public TimeSpan TimeSelExecuted
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADSelExecutedTime);
            set => this.Set(Infrastructure.Data.DataField.ADSelExecutedTime, value);
        }

        public Boolean GenerateTargetGrp
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADGenerateTargetGrp);
            set => this.Set(Infrastructure.Data.DataField.ADGenerateTargetGrp, value);
        }

        public Int16 ProcDurationindays
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADProcDurationindays);
            set => this.Set(Infrastructure.Data.DataField.ADProcDurationindays, value);
        }

        public DateTime DateProcStart
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADProcStartDate);
            set => this.Set(Infrastructure.Data.DataField.ADProcStartDate, value);
        }

        public TimeSpan TimeProcStart
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADProcStartTime);
            set => this.Set(Infrastructure.Data.DataField.ADProcStartTime, value);
        }

        public DateTime DateProcEnd
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADProcEndDate);
            set => this.Set(Infrastructure.Data.DataField.ADProcEndDate, value);
        }

        public TimeSpan TimeProcEnd
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADProcEndTime);
            set => this.Set(Infrastructure.Data.DataField.ADProcEndTime, value);
        }

        public DateTime DateTargGrpGen
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADTargGrpGenDate);
            set => this.Set(Infrastructure.Data.DataField.ADTargGrpGenDate, value);
        }

        public TimeSpan TimeTargGrpGen
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADTargGrpGenTime);
            set => this.Set(Infrastructure.Data.DataField.ADTargGrpGenTime, value);
        }

        public DateTime GenDateSchedule
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADGenDateSchedule);
            set => this.Set(Infrastructure.Data.DataField.ADGenDateSchedule, value);
        }

        public TimeSpan GenTimeSchedule
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADGenTimeSchedule);
            set => this.Set(Infrastructure.Data.DataField.ADGenTimeSchedule, value);
        }

        public DateTime GenDateActual
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADGenDateActual);
            set => this.Set(Infrastructure.Data.DataField.ADGenDateActual, value);
        }

        public TimeSpan GenTimeActual
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADGenTimeActual);
            set => this.Set(Infrastructure.Data.DataField.ADGenTimeActual, value);
        }

        public DateTime ResponseDate
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADResponseDate);
            set => this.Set(Infrastructure.Data.DataField.ADResponseDate, value);
        }

        public TimeSpan ResponseTime
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADResponseTime);
            set => this.Set(Infrastructure.Data.DataField.ADResponseTime, value);
        }

        public Int32 EscaltoID
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADEscaltoID);
            set => this.Set(Infrastructure.Data.DataField.ADEscaltoID, value);
        }

        public Boolean TodoInform
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADTodoInform);
            set => this.Set(Infrastructure.Data.DataField.ADTodoInform, value);
        }

        public DateTime ArchiveDate
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADArchiveDate);
            set => this.Set(Infrastructure.Data.DataField.ADArchiveDate, value);
        }

        public Int32 MaxNumberofAttempts
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADMaxNumberofAttempts);
            set => this.Set(Infrastructure.Data.DataField.ADMaxNumberofAttempts, value);
        }

        [BusinessObjectField("Person-related")]
        public Boolean Personrelated
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADPersonrelated);
            set => this.Set(Infrastructure.Data.DataField.ADPersonrelated, value);
        }

        public Boolean TelemActiv
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADTelemActiv);
            set => this.Set(Infrastructure.Data.DataField.ADTelemActiv, value);
        }

        public Double AverageDur
        {
            get => this.GetDouble(Infrastructure.Data.DataField.ADAverageDur);
            set => this.Set(Infrastructure.Data.DataField.ADAverageDur, value);
        }

        public String Currency
        {
            get => this.Get(Infrastructure.Data.DataField.PSJKdW);
            set => this.Set(Infrastructure.Data.DataField.PSJKdW, value);
        }

        public String Contact
        {
            get => this.Get(Infrastructure.Data.DataField.ADContact);
            set => this.Set(Infrastructure.Data.DataField.ADContact, value);
        }

        public String Priority
        {
            get => this.Get(Infrastructure.Data.DataField.ADPriority);
            set => this.Set(Infrastructure.Data.DataField.ADPriority, value);
        }

        public String SurvQuest
        {
            get => this.Get(Infrastructure.Data.DataField.ADSurvQuest);
            set => this.Set(Infrastructure.Data.DataField.ADSurvQuest, value);
        }

        public DateTime SurvDate
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADSurvDate);
            set => this.Set(Infrastructure.Data.DataField.ADSurvDate, value);
        }

        public DateTime GenContactDate
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADGenContactDate);
            set => this.Set(Infrastructure.Data.DataField.ADGenContactDate, value);
        }

        public DateTime GenMailingDate
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADGenMailDate);
            set => this.Set(Infrastructure.Data.DataField.ADGenMailDate, value);
        }

        public DateTime WorkOrderStart
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADWorkOrderStart);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderStart, value);
        }

        public DateTime WorkOrderEnd
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADWorkOrderEnd);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderEnd, value);
        }

        public Int32 WorkOrderGroupID
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADWorkOrderGroupID);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderGroupID, value);
        }

        public String WorkOrderType
        {
            get => this.Get(Infrastructure.Data.DataField.ADWorkOrderType);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderType, value);
        }

        public String WorkOrderFormat
        {
            get => this.Get(Infrastructure.Data.DataField.ADWorkOrderFormat);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderFormat, value);
        }

        public Boolean MandWorkOrd
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADMandWorkOrd);
            set => this.Set(Infrastructure.Data.DataField.ADMandWorkOrd, value);
        }

        public String WorkOrderDocument
        {
            get => this.Get(Infrastructure.Data.DataField.ADWorkOrderDocument);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderDocument, value);
        }

        public String StationName
        {
            get => this.Get(Infrastructure.Data.DataField.ADStationName);
            set => this.Set(Infrastructure.Data.DataField.ADStationName, value);
        }

        public String Rep
        {
            get => this.Get(Infrastructure.Data.DataField.ADRep);
            set => this.Set(Infrastructure.Data.DataField.ADRep, value);
        }

        public String SelUser
        {
            get => this.Get(Infrastructure.Data.DataField.ADSelUser);
            set => this.Set(Infrastructure.Data.DataField.ADSelUser, value);
        }

        public String Escalto
        {
            get => this.Get(Infrastructure.Data.DataField.ADEscalto);
            set => this.Set(Infrastructure.Data.DataField.ADEscalto, value);
        }

        public String WorkOrderGroup
        {
            get => this.Get(Infrastructure.Data.DataField.ADWorkOrderGroup);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderGroup, value);
        }

        public DateTime New
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADNewDate);
            set => this.Set(Infrastructure.Data.DataField.ADNewDate, value);
        }

        public DateTime Upd
        {
            get => this.GetDate(Infrastructure.Data.DataField.ADUpdDate);
            set => this.Set(Infrastructure.Data.DataField.ADUpdDate, value);
        }

        public Boolean DelCd
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADDelCd);
            set => this.Set(Infrastructure.Data.DataField.ADDelCd, value);
        }

        public Int16 Astnr
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADAstnr);
            set => this.Set(Infrastructure.Data.DataField.ADAstnr, value);
        }

        public Boolean CmCd
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADCmCd);
            set => this.Set(Infrastructure.Data.DataField.ADCmCd, value);
        }

        public String ContactDefValueFormat
        {
            get => this.Get(Infrastructure.Data.DataField.ADContactDefValueFormat);
            set => this.Set(Infrastructure.Data.DataField.ADContactDefValueFormat, value);
        }

        public String MailingDefValueFormat
        {
            get => this.Get(Infrastructure.Data.DataField.ADMailingDefValueFormat);
            set => this.Set(Infrastructure.Data.DataField.ADMailingDefValueFormat, value);
        }

        public String WorkOrderDefValueFormat
        {
            get => this.Get(Infrastructure.Data.DataField.ADWorkOrderDefValueFormat);
            set => this.Set(Infrastructure.Data.DataField.ADWorkOrderDefValueFormat, value);
        }

        public String LetterDocument
        {
            get => this.Get(Infrastructure.Data.DataField.ADLetterDocument);
            set => this.Set(Infrastructure.Data.DataField.ADLetterDocument, value);
        }

        public String EmailBodyFile
        {
            get => this.Get(Infrastructure.Data.DataField.ADEmailBodyFile);
            set => this.Set(Infrastructure.Data.DataField.ADEmailBodyFile, value);
        }

        public String SMSBodyFile
        {
            get => this.Get(Infrastructure.Data.DataField.ADSMSBodyFile);
            set => this.Set(Infrastructure.Data.DataField.ADSMSBodyFile, value);
        }

        public String FaxDocument
        {
            get => this.Get(Infrastructure.Data.DataField.ADFaxDocument);
            set => this.Set(Infrastructure.Data.DataField.ADFaxDocument, value);
        }

        public String LetterControlFile
        {
            get => this.Get(Infrastructure.Data.DataField.ADLetterControlFile);
            set => this.Set(Infrastructure.Data.DataField.ADLetterControlFile, value);
        }

        public String EmailControlFile
        {
            get => this.Get(Infrastructure.Data.DataField.ADEmailControlFile);
            set => this.Set(Infrastructure.Data.DataField.ADEmailControlFile, value);
        }

        public String SMSControlFile
        {
            get => this.Get(Infrastructure.Data.DataField.ADSMSControlFile);
            set => this.Set(Infrastructure.Data.DataField.ADSMSControlFile, value);
        }

        public String FaxControlFile
        {
            get => this.Get(Infrastructure.Data.DataField.ADFaxControlFile);
            set => this.Set(Infrastructure.Data.DataField.ADFaxControlFile, value);
        }

        public String EmailBodyFileTXT
        {
            get => this.Get(Infrastructure.Data.DataField.ADEmailBodyFileTXT);
            set => this.Set(Infrastructure.Data.DataField.ADEmailBodyFileTXT, value);
        }

        public String SMSBodyFileTXT
        {
            get => this.Get(Infrastructure.Data.DataField.ADSMSBodyFileTXT);
            set => this.Set(Infrastructure.Data.DataField.ADSMSBodyFileTXT, value);
        }

        public String EmailSendAs
        {
            get => this.Get(Infrastructure.Data.DataField.ADEmailSendAs);
            set => this.Set(Infrastructure.Data.DataField.ADEmailSendAs, value);
        }

        public String SMSSendAs
        {
            get => this.Get(Infrastructure.Data.DataField.ADSMSSendAs);
            set => this.Set(Infrastructure.Data.DataField.ADSMSSendAs, value);
        }

        public Boolean EmailGeneral
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADEmailGeneral);
            set => this.Set(Infrastructure.Data.DataField.ADEmailGeneral, value);
        }

        public Boolean SMSGeneral
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADSMSGeneral);
            set => this.Set(Infrastructure.Data.DataField.ADSMSGeneral, value);
        }

        public String EmailFrom
        {
            get => this.Get(Infrastructure.Data.DataField.ADEmailFrom);
            set => this.Set(Infrastructure.Data.DataField.ADEmailFrom, value);
        }

        public String EmailPriority
        {
            get => this.Get(Infrastructure.Data.DataField.ADEmailPriority);
            set => this.Set(Infrastructure.Data.DataField.ADEmailPriority, value);
        }

        public String Subject
        {
            get => this.Get(Infrastructure.Data.DataField.ADSubject);
            set => this.Set(Infrastructure.Data.DataField.ADSubject, value);
        }

        public String Attachment1
        {
            get => this.Get(Infrastructure.Data.DataField.ADAttachment1);
            set => this.Set(Infrastructure.Data.DataField.ADAttachment1, value);
        }

        public String Attachment2
        {
            get => this.Get(Infrastructure.Data.DataField.ADAttachment2);
            set => this.Set(Infrastructure.Data.DataField.ADAttachment2, value);
        }

        public String Attachment3
        {
            get => this.Get(Infrastructure.Data.DataField.ADAttachment3);
            set => this.Set(Infrastructure.Data.DataField.ADAttachment3, value);
        }

        public String Attachment4
        {
            get => this.Get(Infrastructure.Data.DataField.ADAttachment4);
            set => this.Set(Infrastructure.Data.DataField.ADAttachment4, value);
        }

        public Boolean SelectedRecords
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADSelectedRecords);
            set => this.Set(Infrastructure.Data.DataField.ADSelectedRecords, value);
        }

        public Boolean NotSelectedRecords
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADNotSelectedRecords);
            set => this.Set(Infrastructure.Data.DataField.ADNotSelectedRecords, value);
        }

        public Boolean SendQuestionnaire
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADSendQuestionnaire);
            set => this.Set(Infrastructure.Data.DataField.ADSendQuestionnaire, value);
        }

        public String Questionnaire
        {
            get => this.Get(Infrastructure.Data.DataField.ADQuestionnaire);
            set => this.Set(Infrastructure.Data.DataField.ADQuestionnaire, value);
        }

        public String WebserverAddress
        {
            get => this.Get(Infrastructure.Data.DataField.ADWebserverAddress);
            set => this.Set(Infrastructure.Data.DataField.ADWebserverAddress, value);
        }

        public Boolean SaveSerialDocuments
        {
            get => this.GetBoolean(Infrastructure.Data.DataField.ADSaveSerialDocuments);
            set => this.Set(Infrastructure.Data.DataField.ADSaveSerialDocuments, value);
        }

        public String EmailAddressOrder
        {
            get => this.Get(Infrastructure.Data.DataField.ADEmailAddressOrder);
            set => this.Set(Infrastructure.Data.DataField.ADEmailAddressOrder, value);
        }

        public Int16 QuestionnaireStatNo
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADQuestionnaireStatNo);
            set => this.Set(Infrastructure.Data.DataField.ADQuestionnaireStatNo, value);
        }

        public Int32 QuestionnaireSeqNo
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADQuestionnaireSeqNo);
            set => this.Set(Infrastructure.Data.DataField.ADQuestionnaireSeqNo, value);
        }

        public Int16 QuestionnaireStatNo2
        {
            get => this.GetInt16(Infrastructure.Data.DataField.ADQuestionnaireStatNo2);
            set => this.Set(Infrastructure.Data.DataField.ADQuestionnaireStatNo2, value);
        }

        public Int32 QuestionnaireSeqNo2
        {
            get => this.GetInt32(Infrastructure.Data.DataField.ADQuestionnaireSeqNo2);
            set => this.Set(Infrastructure.Data.DataField.ADQuestionnaireSeqNo2, value);
        }

        public TimeSpan NewTime
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADNewTime);
            set => this.Set(Infrastructure.Data.DataField.ADNewTime, value);
        }

        public TimeSpan UpdTime
        {
            get => this.GetTime(Infrastructure.Data.DataField.ADUpdTime);
            set => this.Set(Infrastructure.Data.DataField.ADUpdTime, value);
        }
    }
}
