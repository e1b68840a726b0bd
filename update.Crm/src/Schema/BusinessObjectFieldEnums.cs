// The field-id names that the generated business objects ActivityExecution, ActivityStatistics,
// Questionnaire and Questions use, taken from their FieldIds classes.
namespace update.Crm.Infrastructure.Data
{
    using update.Crm.Schema;

    /// <summary>Field ids of the activity executions (AD), named AD plus the field name.</summary>
    public static class DataField
    {
        /// <summary>
        /// Each member copies one constant from ActivityExecutionFieldIds, so its value is fixed
        /// when this code compiles. Because these are const, other assemblies that read DataField
        /// embed the number itself. A changed id in ActivityExecutionFieldIds reaches them only
        /// after they are rebuilt too. The initializers compile only while every referenced member
        /// is a constant that converts to int. As constants, these names can serve as switch case
        /// labels and attribute arguments.
        /// </summary>
        public const int ADActivityFormat = ActivityExecutionFieldIds.ActivityFormat;
        public const int ADActivityLogfile = ActivityExecutionFieldIds.ActivityLogfile;
        public const int ADArchiveDate = ActivityExecutionFieldIds.ArchiveDate;
        /// <summary>
        /// The names Astnr, CmCd, DelCd, New, NewTime, Upd and UpdTime appear in all four groups in
        /// this file. Each group reads its own FieldIds class, though, so the same name can carry a
        /// different number in another group. DataField.ADAstnr and F1.Astnr hold only what
        /// ActivityExecutionFieldIds.Astnr and QuestionnaireFieldIds.Astnr hold. Compare or mix ids
        /// only within one group.
        /// </summary>
        public const int ADAstnr = ActivityExecutionFieldIds.Astnr;
        public const int ADAttachment1 = ActivityExecutionFieldIds.Attachment1;
        public const int ADAttachment2 = ActivityExecutionFieldIds.Attachment2;
        public const int ADAttachment3 = ActivityExecutionFieldIds.Attachment3;
        public const int ADAttachment4 = ActivityExecutionFieldIds.Attachment4;
        public const int ADAutoStart = ActivityExecutionFieldIds.AutoStart;
        public const int ADAverageDur = ActivityExecutionFieldIds.AverageDur;
        /// <summary>
        /// Most members add the AD prefix to the source name unchanged. This one and ADContact
        /// below follow that pattern: ADCmCd reads CmCd. The exceptions further down keep a
        /// different source name, so check the right-hand side rather than stripping the prefix.
        /// </summary>
        public const int ADCmCd = ActivityExecutionFieldIds.CmCd;
        public const int ADContact = ActivityExecutionFieldIds.Contact;
        public const int ADContactDefValueFormat = ActivityExecutionFieldIds.ContactDefValueFormat;
        public const int ADDatabase = ActivityExecutionFieldIds.Database;
        public const int ADDayofMonth = ActivityExecutionFieldIds.DayofMonth;
        public const int ADDelCd = ActivityExecutionFieldIds.DelCd;
        public const int ADEmailAddressOrder = ActivityExecutionFieldIds.EmailAddressOrder;
        public const int ADEmailBodyFile = ActivityExecutionFieldIds.EmailBodyFile;
        public const int ADEmailBodyFileTXT = ActivityExecutionFieldIds.EmailBodyFileTXT;
        public const int ADEmailControlFile = ActivityExecutionFieldIds.EmailControlFile;
        public const int ADEmailFrom = ActivityExecutionFieldIds.EmailFrom;
        public const int ADEmailGeneral = ActivityExecutionFieldIds.EmailGeneral;
        public const int ADEmailPriority = ActivityExecutionFieldIds.EmailPriority;
        public const int ADEmailSendAs = ActivityExecutionFieldIds.EmailSendAs;
        public const int ADEscalto = ActivityExecutionFieldIds.Escalto;
        public const int ADEscaltoID = ActivityExecutionFieldIds.EscaltoID;
        public const int ADExecutionType = ActivityExecutionFieldIds.ExecutionType;
        public const int ADFaxControlFile = ActivityExecutionFieldIds.FaxControlFile;
        public const int ADFaxDocument = ActivityExecutionFieldIds.FaxDocument;
        /// <summary>
        /// ADFormat reads ActivityExecutionFieldIds.Format, not ActivityFormat, which
        /// ADActivityFormat reads. The two names map to separate source members. Using one in place
        /// of the other addresses a different field id unless both constants happen to hold the
        /// same number.
        /// </summary>
        public const int ADFormat = ActivityExecutionFieldIds.Format;
        public const int ADFrequency = ActivityExecutionFieldIds.Frequency;
        public const int ADGenContactDate = ActivityExecutionFieldIds.GenContactDate;
        public const int ADGenDateActual = ActivityExecutionFieldIds.GenDateActual;
        public const int ADGenDateSchedule = ActivityExecutionFieldIds.GenDateSchedule;
        /// <summary>
        /// The name here shortens the source name. ADGenMailDate reads GenMailingDate, so a search
        /// for GenMailDate in ActivityExecutionFieldIds finds nothing.
        /// </summary>
        public const int ADGenMailDate = ActivityExecutionFieldIds.GenMailingDate;
        public const int ADGenTimeActual = ActivityExecutionFieldIds.GenTimeActual;
        public const int ADGenTimeSchedule = ActivityExecutionFieldIds.GenTimeSchedule;
        public const int ADGenerateTargetGrp = ActivityExecutionFieldIds.GenerateTargetGrp;
        public const int ADLetterControlFile = ActivityExecutionFieldIds.LetterControlFile;
        public const int ADLetterDocument = ActivityExecutionFieldIds.LetterDocument;
        public const int ADMailingDefValueFormat = ActivityExecutionFieldIds.MailingDefValueFormat;
        public const int ADMandWorkOrd = ActivityExecutionFieldIds.MandWorkOrd;
        public const int ADMaxNumberofAttempts = ActivityExecutionFieldIds.MaxNumberofAttempts;
        public const int ADMaxPackageSize = ActivityExecutionFieldIds.MaxPackageSize;
        /// <summary>
        /// The Date suffix exists only on this side. ADNewDate reads New, while ADNewTime reads
        /// NewTime. The same holds for ADUpdDate, which reads Upd, and ADUpdTime, which reads
        /// UpdTime.
        /// </summary>
        public const int ADNewDate = ActivityExecutionFieldIds.New;
        public const int ADNewTime = ActivityExecutionFieldIds.NewTime;
        public const int ADNotSelectedRecords = ActivityExecutionFieldIds.NotSelectedRecords;
        public const int ADPackageNo = ActivityExecutionFieldIds.PackageNo;
        public const int ADPersonrelated = ActivityExecutionFieldIds.Personrelated;
        public const int ADPriority = ActivityExecutionFieldIds.Priority;
        public const int ADProcDurationindays = ActivityExecutionFieldIds.ProcDurationindays;
        /// <summary>
        /// From here the Date or Time word moves from the front of the source name to the end of
        /// the constant name. ADProcEndDate reads DateProcEnd and ADProcStartTime reads
        /// TimeProcStart. ADSelExecutedDate/Time and ADTargGrpGenDate/Time further down follow the
        /// same swap.
        /// </summary>
        public const int ADProcEndDate = ActivityExecutionFieldIds.DateProcEnd;
        public const int ADProcEndTime = ActivityExecutionFieldIds.TimeProcEnd;
        public const int ADProcStartDate = ActivityExecutionFieldIds.DateProcStart;
        public const int ADProcStartTime = ActivityExecutionFieldIds.TimeProcStart;
        public const int ADQuestionnaire = ActivityExecutionFieldIds.Questionnaire;
        public const int ADQuestionnaireSeqNo = ActivityExecutionFieldIds.QuestionnaireSeqNo;
        /// <summary>
        /// The trailing 2 belongs to the source name. QuestionnaireSeqNo2 and QuestionnaireStatNo2
        /// are separate field ids from QuestionnaireSeqNo and QuestionnaireStatNo. In this class
        /// each SeqNo constant has a StatNo constant with the same suffix.
        /// </summary>
        public const int ADQuestionnaireSeqNo2 = ActivityExecutionFieldIds.QuestionnaireSeqNo2;
        public const int ADQuestionnaireStatNo = ActivityExecutionFieldIds.QuestionnaireStatNo;
        public const int ADQuestionnaireStatNo2 = ActivityExecutionFieldIds.QuestionnaireStatNo2;
        /// <summary>
        /// The Rel names occur only here. ADRelNo reads ActivityStatNo and ADRelSeqNo reads
        /// ActivitySeqNo. ActivityStatisticsFieldsType below exposes same-named ActivitySeqNo and
        /// ActivityStatNo members, but those read ActivityStatisticsFieldIds, not
        /// ActivityExecutionFieldIds.
        /// </summary>
        public const int ADRelNo = ActivityExecutionFieldIds.ActivityStatNo;
        public const int ADRelSeqNo = ActivityExecutionFieldIds.ActivitySeqNo;
        public const int ADRep = ActivityExecutionFieldIds.Rep;
        /// <summary>
        /// Several names come as a plain and an ID variant: ADRep/ADRepID, ADEscalto/ADEscaltoID,
        /// ADSelUser/ADSelUserID and ADWorkOrderGroup/ADWorkOrderGroupID. Each variant reads its
        /// own source member. The plain and ID forms are separate field ids, not one value in two
        /// shapes.
        /// </summary>
        public const int ADRepID = ActivityExecutionFieldIds.RepID;
        public const int ADResponseDate = ActivityExecutionFieldIds.ResponseDate;
        public const int ADResponseTime = ActivityExecutionFieldIds.ResponseTime;
        public const int ADSMSBodyFile = ActivityExecutionFieldIds.SMSBodyFile;
        public const int ADSMSBodyFileTXT = ActivityExecutionFieldIds.SMSBodyFileTXT;
        public const int ADSMSControlFile = ActivityExecutionFieldIds.SMSControlFile;
        public const int ADSMSGeneral = ActivityExecutionFieldIds.SMSGeneral;
        public const int ADSMSSendAs = ActivityExecutionFieldIds.SMSSendAs;
        public const int ADSaveSerialDocuments = ActivityExecutionFieldIds.SaveSerialDocuments;
        public const int ADSelExecutedDate = ActivityExecutionFieldIds.DateSelExecuted;
        public const int ADSelExecutedTime = ActivityExecutionFieldIds.TimeSelExecuted;
        public const int ADSelUser = ActivityExecutionFieldIds.SelUser;
        public const int ADSelUserID = ActivityExecutionFieldIds.SelUserID;
        public const int ADSelUserName = ActivityExecutionFieldIds.SelUserName;
        public const int ADSelectedRecords = ActivityExecutionFieldIds.SelectedRecords;
        public const int ADSendQuestionnaire = ActivityExecutionFieldIds.SendQuestionnaire;
        public const int ADStartDate = ActivityExecutionFieldIds.StartDate;
        public const int ADStartSelection = ActivityExecutionFieldIds.StartSelection;
        public const int ADStartTime = ActivityExecutionFieldIds.StartTime;
        public const int ADStationName = ActivityExecutionFieldIds.StationName;
        public const int ADStationNo = ActivityExecutionFieldIds.StationNo;
        public const int ADStatus = ActivityExecutionFieldIds.Status;
        public const int ADSubject = ActivityExecutionFieldIds.Subject;
        public const int ADSurvDate = ActivityExecutionFieldIds.SurvDate;
        public const int ADSurvQuest = ActivityExecutionFieldIds.SurvQuest;
        public const int ADTargGrpGenDate = ActivityExecutionFieldIds.DateTargGrpGen;
        public const int ADTargGrpGenTime = ActivityExecutionFieldIds.TimeTargGrpGen;
        public const int ADTelemActiv = ActivityExecutionFieldIds.TelemActiv;
        public const int ADTimeEnd = ActivityExecutionFieldIds.TimeEnd;
        public const int ADTimeStart = ActivityExecutionFieldIds.TimeStart;
        public const int ADTodoInform = ActivityExecutionFieldIds.TodoInform;
        public const int ADUnit = ActivityExecutionFieldIds.Unit;
        public const int ADUpdDate = ActivityExecutionFieldIds.Upd;
        public const int ADUpdTime = ActivityExecutionFieldIds.UpdTime;
        public const int ADWebserverAddress = ActivityExecutionFieldIds.WebserverAddress;
        public const int ADWorkOrderDefValueFormat = ActivityExecutionFieldIds.WorkOrderDefValueFormat;
        public const int ADWorkOrderDocument = ActivityExecutionFieldIds.WorkOrderDocument;
        public const int ADWorkOrderEnd = ActivityExecutionFieldIds.WorkOrderEnd;
        public const int ADWorkOrderFormat = ActivityExecutionFieldIds.WorkOrderFormat;
        public const int ADWorkOrderGroup = ActivityExecutionFieldIds.WorkOrderGroup;
        public const int ADWorkOrderGroupID = ActivityExecutionFieldIds.WorkOrderGroupID;
        public const int ADWorkOrderStart = ActivityExecutionFieldIds.WorkOrderStart;
        /// <summary>
        /// PSJKdW is the one member without the AD prefix, and it sits between WorkOrder entries
        /// out of alphabetical order. It reads ActivityExecutionFieldIds.Currency. A lookup that
        /// finds members by the AD prefix, for example by filtering reflected field names, does not
        /// return it.
        /// </summary>
        public const int PSJKdW = ActivityExecutionFieldIds.Currency;
        public const int ADWorkOrderType = ActivityExecutionFieldIds.WorkOrderType;
        /// <summary>
        /// The lowercase f in ADfDateNextStep and ADfTimeNextStep is part of the name, and the
        /// Date/Time word is swapped as above. These read DateNextStep and TimeNextStep. Name
        /// lookups that are case sensitive must keep the f.
        /// </summary>
        public const int ADfDateNextStep = ActivityExecutionFieldIds.DateNextStep;
        public const int ADfTimeNextStep = ActivityExecutionFieldIds.TimeNextStep;
    }
}

namespace update.Crm.BusinessObjects
{
    using update.Crm.Schema;

    /// <summary>Field ids of the activity statistics (AX).</summary>
    public enum ActivityStatisticsFieldsType
    {
        /// <summary>
        /// Every member takes its number from the same-named ActivityStatisticsFieldIds constant,
        /// so (int)ActivityStatisticsFieldsType.CalcCost equals
        /// ActivityStatisticsFieldIds.CalcCost. The underlying type is int by default, so each
        /// constant must fit in int. Casting any int to this type performs no check. Enum.IsDefined
        /// tells whether a number names a member. A default or uninitialized variable holds 0,
        /// which names a member only if some source constant is 0. If two source constants are
        /// equal, the enum still compiles, but ToString returns only one of the two names.
        /// </summary>
        AX2VCalcCost = ActivityStatisticsFieldIds.AX2VCalcCost,
        AX2VCostAddrAct = ActivityStatisticsFieldIds.AX2VCostAddrAct,
        AX2VCostAddrTarg = ActivityStatisticsFieldIds.AX2VCostAddrTarg,
        AX2VCostContact = ActivityStatisticsFieldIds.AX2VCostContact,
        AX2VCostPostAct = ActivityStatisticsFieldIds.AX2VCostPostAct,
        AX2VCostPostTarg = ActivityStatisticsFieldIds.AX2VCostPostTarg,
        AX2VCostProdAct = ActivityStatisticsFieldIds.AX2VCostProdAct,
        AX2VCostProdTarg = ActivityStatisticsFieldIds.AX2VCostProdTarg,
        /// <summary>
        /// These keep their source names. The same pair in DataField is renamed to ADRelSeqNo and
        /// ADRelNo and comes from a different FieldIds class.
        /// </summary>
        ActivitySeqNo = ActivityStatisticsFieldIds.ActivitySeqNo,
        ActivityStatNo = ActivityStatisticsFieldIds.ActivityStatNo,
        /// <summary>
        /// Many statistics come in Act, Targ and Perc members. Each is its own field id, and
        /// nothing here ties them together or derives one from another. A member only names a
        /// number, so values read through these ids hold whatever the record stores.
        /// </summary>
        AppointmentAct = ActivityStatisticsFieldIds.AppointmentAct,
        AppointmentPerc = ActivityStatisticsFieldIds.AppointmentPerc,
        AppointmentTarg = ActivityStatisticsFieldIds.AppointmentTarg,
        Astnr = ActivityStatisticsFieldIds.Astnr,
        AttemptsContact = ActivityStatisticsFieldIds.AttemptsContact,
        CalcCost = ActivityStatisticsFieldIds.CalcCost,
        CalcDate = ActivityStatisticsFieldIds.CalcDate,
        CalcDurat = ActivityStatisticsFieldIds.CalcDurat,
        CmCd = ActivityStatisticsFieldIds.CmCd,
        CostAddrAct = ActivityStatisticsFieldIds.CostAddrAct,
        CostAddrPerc = ActivityStatisticsFieldIds.CostAddrPerc,
        CostAddrTarg = ActivityStatisticsFieldIds.CostAddrTarg,
        CostContact = ActivityStatisticsFieldIds.CostContact,
        /// <summary>
        /// The spelling varies inside one group. The percentage is CostPostPerc, while the actual
        /// and target values are CostPostageAct and CostPostageTarg. The AX2V variants above use
        /// CostPostAct and CostPostTarg.
        /// </summary>
        CostPostPerc = ActivityStatisticsFieldIds.CostPostPerc,
        CostPostageAct = ActivityStatisticsFieldIds.CostPostageAct,
        CostPostageTarg = ActivityStatisticsFieldIds.CostPostageTarg,
        CostProdAct = ActivityStatisticsFieldIds.CostProdAct,
        CostProdPerc = ActivityStatisticsFieldIds.CostProdPerc,
        CostProdTarg = ActivityStatisticsFieldIds.CostProdTarg,
        Currency = ActivityStatisticsFieldIds.Currency,
        DelCd = ActivityStatisticsFieldIds.DelCd,
        DoneAct = ActivityStatisticsFieldIds.DoneAct,
        DonePerc = ActivityStatisticsFieldIds.DonePerc,
        DoneTarg = ActivityStatisticsFieldIds.DoneTarg,
        FreeDec1 = ActivityStatisticsFieldIds.FreeDec1,
        FreeDec2 = ActivityStatisticsFieldIds.FreeDec2,
        FreeDec3 = ActivityStatisticsFieldIds.FreeDec3,
        FreeDec4 = ActivityStatisticsFieldIds.FreeDec4,
        FreeDec5 = ActivityStatisticsFieldIds.FreeDec5,
        LeaveAloneAct = ActivityStatisticsFieldIds.LeaveAloneAct,
        LeaveAlonePerc = ActivityStatisticsFieldIds.LeaveAlonePerc,
        LeaveAloneTarg = ActivityStatisticsFieldIds.LeaveAloneTarg,
        MailApptAct = ActivityStatisticsFieldIds.MailApptAct,
        MailApptPerc = ActivityStatisticsFieldIds.MailApptPerc,
        MailApptTarg = ActivityStatisticsFieldIds.MailApptTarg,
        MailEmptyAct = ActivityStatisticsFieldIds.MailEmptyAct,
        MailEmptyPerc = ActivityStatisticsFieldIds.MailEmptyPerc,
        MailEmptyTarg = ActivityStatisticsFieldIds.MailEmptyTarg,
        MailLeaveAloneAct = ActivityStatisticsFieldIds.MailLeaveAloneAct,
        MailLeaveAlonePerc = ActivityStatisticsFieldIds.MailLeaveAlonePerc,
        MailLeaveAloneTarg = ActivityStatisticsFieldIds.MailLeaveAloneTarg,
        MailNotReachedAct = ActivityStatisticsFieldIds.MailNotReachedAct,
        MailNotReachedPerc = ActivityStatisticsFieldIds.MailNotReachedPerc,
        MailNotReachedTarg = ActivityStatisticsFieldIds.MailNotReachedTarg,
        MailSuccAct = ActivityStatisticsFieldIds.MailSuccAct,
        MailSuccPerc = ActivityStatisticsFieldIds.MailSuccPerc,
        MailSuccTarg = ActivityStatisticsFieldIds.MailSuccTarg,
        /// <summary>
        /// MailTotalPerc and ScheduledPerc have no Act or Targ members of the same stem. The mail
        /// totals appear as TotalMailAct and TotalMailTarg instead, with the word order reversed.
        /// </summary>
        MailTotalPerc = ActivityStatisticsFieldIds.MailTotalPerc,
        MissedAct = ActivityStatisticsFieldIds.MissedAct,
        MissedPerc = ActivityStatisticsFieldIds.MissedPerc,
        MissedTarg = ActivityStatisticsFieldIds.MissedTarg,
        New = ActivityStatisticsFieldIds.New,
        NewTime = ActivityStatisticsFieldIds.NewTime,
        /// <summary>
        /// Capitalization differs within these triples. NoResultPerc sits beside NoresultAct and
        /// NoresultTarg, and NotReachedPerc beside NotreachedAct and NotreachedTarg. Member names
        /// are case sensitive in C#, so Enum.Parse with ignoreCase false and code written by hand
        /// must use each exact spelling.
        /// </summary>
        NoResultPerc = ActivityStatisticsFieldIds.NoResultPerc,
        NoresultAct = ActivityStatisticsFieldIds.NoresultAct,
        NoresultTarg = ActivityStatisticsFieldIds.NoresultTarg,
        NotReachedPerc = ActivityStatisticsFieldIds.NotReachedPerc,
        NotreachedAct = ActivityStatisticsFieldIds.NotreachedAct,
        NotreachedTarg = ActivityStatisticsFieldIds.NotreachedTarg,
        /// <summary>
        /// NumberIICopied, NumberIICopiedPerc and NumberIITotal form their own set. Their suffixes
        /// are not the Act/Targ pattern used by most other statistics.
        /// </summary>
        NumberIICopied = ActivityStatisticsFieldIds.NumberIICopied,
        NumberIICopiedPerc = ActivityStatisticsFieldIds.NumberIICopiedPerc,
        NumberIITotal = ActivityStatisticsFieldIds.NumberIITotal,
        PlannedAct = ActivityStatisticsFieldIds.PlannedAct,
        PlannedTarg = ActivityStatisticsFieldIds.PlannedTarg,
        Response = ActivityStatisticsFieldIds.Response,
        ResponsePerc = ActivityStatisticsFieldIds.ResponsePerc,
        ScheduledPerc = ActivityStatisticsFieldIds.ScheduledPerc,
        SuccessfulAct = ActivityStatisticsFieldIds.SuccessfulAct,
        SuccessfulPerc = ActivityStatisticsFieldIds.SuccessfulPerc,
        SuccessfulTarg = ActivityStatisticsFieldIds.SuccessfulTarg,
        TargetGrpSizeAct = ActivityStatisticsFieldIds.TargetGrpSizeAct,
        TargetGrpSizePerc = ActivityStatisticsFieldIds.TargetGrpSizePerc,
        TargetGrpSizeTarg = ActivityStatisticsFieldIds.TargetGrpSizeTarg,
        TotalAct = ActivityStatisticsFieldIds.TotalAct,
        TotalAttempts = ActivityStatisticsFieldIds.TotalAttempts,
        TotalMailAct = ActivityStatisticsFieldIds.TotalMailAct,
        TotalMailTarg = ActivityStatisticsFieldIds.TotalMailTarg,
        TotalPerc = ActivityStatisticsFieldIds.TotalPerc,
        /// <summary>
        /// The weighted points pair, WtdTotalPtsAct and WtdTotalPtsTarg, is listed at the end. It
        /// has no Perc member, unlike TotalPtsAct, TotalPtsPerc and TotalPtsTarg here. Weighting is
        /// a separate id.
        /// </summary>
        TotalPtsAct = ActivityStatisticsFieldIds.TotalPtsAct,
        TotalPtsPerc = ActivityStatisticsFieldIds.TotalPtsPerc,
        TotalPtsTarg = ActivityStatisticsFieldIds.TotalPtsTarg,
        TotalTarg = ActivityStatisticsFieldIds.TotalTarg,
        Upd = ActivityStatisticsFieldIds.Upd,
        UpdTime = ActivityStatisticsFieldIds.UpdTime,
        Weighting = ActivityStatisticsFieldIds.Weighting,
        WithResponse = ActivityStatisticsFieldIds.WithResponse,
        WithoutResponse = ActivityStatisticsFieldIds.WithoutResponse,
        WorkOrderDoneAct = ActivityStatisticsFieldIds.WorkOrderDoneAct,
        WorkOrderDonePerc = ActivityStatisticsFieldIds.WorkOrderDonePerc,
        WorkOrderDoneTarg = ActivityStatisticsFieldIds.WorkOrderDoneTarg,
        WorkOrderOpenAct = ActivityStatisticsFieldIds.WorkOrderOpenAct,
        WorkOrderOpenPerc = ActivityStatisticsFieldIds.WorkOrderOpenPerc,
        WorkOrderOpenTarg = ActivityStatisticsFieldIds.WorkOrderOpenTarg,
        WtdTotalPtsAct = ActivityStatisticsFieldIds.WtdTotalPtsAct,
        WtdTotalPtsTarg = ActivityStatisticsFieldIds.WtdTotalPtsTarg
    }

    /// <summary>Field ids of the questionnaires (F1).</summary>
    public enum F1
    {
        /// <summary>
        /// Every member takes its number from the same-named QuestionnaireFieldIds constant. The
        /// cast, default and IsDefined rules of the enum above hold here too. A number stored as F1
        /// means a field of the QuestionnaireFieldIds set only.
        /// </summary>
        Astnr = QuestionnaireFieldIds.Astnr,
        AutoStart = QuestionnaireFieldIds.AutoStart,
        CmCd = QuestionnaireFieldIds.CmCd,
        DelCd = QuestionnaireFieldIds.DelCd,
        DescriptionCustomerFocus = QuestionnaireFieldIds.DescriptionCustomerFocus,
        DescriptionPotential = QuestionnaireFieldIds.DescriptionPotential,
        /// <summary>
        /// FieldId and FieldName, and TableId and TableName further down, are four separate field
        /// ids. Nothing here links an Id member to its Name member.
        /// </summary>
        FieldId = QuestionnaireFieldIds.FieldId,
        FieldName = QuestionnaireFieldIds.FieldName,
        /// <summary>
        /// The GlobalTexts ids come in matching SeqNo and StatNo pairs with the same suffix: none,
        /// 2 and 3. Code that reads one of a pair usually needs its partner with the same suffix.
        /// </summary>
        GlobalTextsSeqNo = QuestionnaireFieldIds.GlobalTextsSeqNo,
        GlobalTextsSeqNo2 = QuestionnaireFieldIds.GlobalTextsSeqNo2,
        GlobalTextsSeqNo3 = QuestionnaireFieldIds.GlobalTextsSeqNo3,
        GlobalTextsStatNo = QuestionnaireFieldIds.GlobalTextsStatNo,
        GlobalTextsStatNo2 = QuestionnaireFieldIds.GlobalTextsStatNo2,
        GlobalTextsStatNo3 = QuestionnaireFieldIds.GlobalTextsStatNo3,
        /// <summary>
        /// The Potential and CustomerFocus members pair up: DescriptionPotential with
        /// MaxPointsPotential, and DescriptionCustomerFocus with MaxPointsCustomerFocus. Each is
        /// its own field id.
        /// </summary>
        MaxPointsCustomerFocus = QuestionnaireFieldIds.MaxPointsCustomerFocus,
        MaxPointsPotential = QuestionnaireFieldIds.MaxPointsPotential,
        New = QuestionnaireFieldIds.New,
        NewTime = QuestionnaireFieldIds.NewTime,
        Portfolio = QuestionnaireFieldIds.Portfolio,
        PortfolioConfiguration = QuestionnaireFieldIds.PortfolioConfiguration,
        /// <summary>
        /// PortfolioConfigurationSeqNo and PortfolioConfigurationStatNo follow the same pairing.
        /// PortfolioConfiguration and Portfolio are ids of their own.
        /// </summary>
        PortfolioConfigurationSeqNo = QuestionnaireFieldIds.PortfolioConfigurationSeqNo,
        PortfolioConfigurationStatNo = QuestionnaireFieldIds.PortfolioConfigurationStatNo,
        Questionsindividually = QuestionnaireFieldIds.Questionsindividually,
        Sectionsindividually = QuestionnaireFieldIds.Sectionsindividually,
        /// <summary>
        /// SeqNo and StatNo here carry no prefix, unlike the pairs above that name another object.
        /// </summary>
        SeqNo = QuestionnaireFieldIds.SeqNo,
        StatNo = QuestionnaireFieldIds.StatNo,
        TableId = QuestionnaireFieldIds.TableId,
        TableName = QuestionnaireFieldIds.TableName,
        TenantNo = QuestionnaireFieldIds.TenantNo,
        Type = QuestionnaireFieldIds.Type,
        Upd = QuestionnaireFieldIds.Upd,
        UpdTime = QuestionnaireFieldIds.UpdTime
    }

    /// <summary>Field ids of the questions (F2).</summary>
    public enum F2
    {
        /// <summary>
        /// Every member takes its number from the same-named QuestionsFieldIds constant. Cast,
        /// default and IsDefined behave as for F1. F1.SeqNo and F2.SeqNo are therefore unrelated
        /// values even though the names match.
        /// </summary>
        Additionalinfo = QuestionsFieldIds.Additionalinfo,
        Addnewseparately = QuestionsFieldIds.Addnewseparately,
        /// <summary>
        /// AnswerSeqNo/AnswerStatNo, and the GlobalTexts, Questionnaire and Questions pairs below,
        /// follow the SeqNo-with-StatNo pairing seen in F1.
        /// </summary>
        AnswerSeqNo = QuestionsFieldIds.AnswerSeqNo,
        AnswerStatNo = QuestionsFieldIds.AnswerStatNo,
        Astnr = QuestionsFieldIds.Astnr,
        Checkbox = QuestionsFieldIds.Checkbox,
        CmCd = QuestionsFieldIds.CmCd,
        Comment = QuestionsFieldIds.Comment,
        Defaultanswer = QuestionsFieldIds.Defaultanswer,
        Defaultvalues = QuestionsFieldIds.Defaultvalues,
        DelCd = QuestionsFieldIds.DelCd,
        Donotdisplay = QuestionsFieldIds.Donotdisplay,
        FieldName = QuestionsFieldIds.FieldName,
        GlobalTextsSeqNo = QuestionsFieldIds.GlobalTextsSeqNo,
        GlobalTextsSeqNo2 = QuestionsFieldIds.GlobalTextsSeqNo2,
        GlobalTextsStatNo = QuestionsFieldIds.GlobalTextsStatNo,
        GlobalTextsStatNo2 = QuestionsFieldIds.GlobalTextsStatNo2,
        LastQuestion = QuestionsFieldIds.LastQuestion,
        MandatoryAnswer = QuestionsFieldIds.MandatoryAnswer,
        /// <summary>
        /// New and New2 are separate ids. NewTime is a third one, and no New2Time member exists.
        /// </summary>
        New = QuestionsFieldIds.New,
        New2 = QuestionsFieldIds.New2,
        NewTime = QuestionsFieldIds.NewTime,
        Newsection = QuestionsFieldIds.Newsection,
        PortfolioAxis = QuestionsFieldIds.PortfolioAxis,
        /// <summary>
        /// These ids belong to the QuestionsFieldIds set. QuestionnaireSeqNo here is a different
        /// constant from DataField.ADQuestionnaireSeqNo and from F1.SeqNo, and only the shown
        /// initializers decide each number.
        /// </summary>
        QuestionnaireSeqNo = QuestionsFieldIds.QuestionnaireSeqNo,
        QuestionnaireStatNo = QuestionsFieldIds.QuestionnaireStatNo,
        QuestionsSeqNo = QuestionsFieldIds.QuestionsSeqNo,
        QuestionsStatNo = QuestionsFieldIds.QuestionsStatNo,
        Readanswer = QuestionsFieldIds.Readanswer,
        Saveanswer = QuestionsFieldIds.Saveanswer,
        SeqNo = QuestionsFieldIds.SeqNo,
        SerialQuestion = QuestionsFieldIds.SerialQuestion,
        StatNo = QuestionsFieldIds.StatNo,
        TableName = QuestionsFieldIds.TableName,
        /// <summary>
        /// Trigger is an ordinary member name in C#, so it needs no escaping when written as
        /// F2.Trigger.
        /// </summary>
        Trigger = QuestionsFieldIds.Trigger,
        Upd = QuestionsFieldIds.Upd,
        /// <summary>
        /// Every value is explicit, so the order of members changes no number. A member added after
        /// UpdTime needs a comma after UpdTime.
        /// </summary>
        UpdTime = QuestionsFieldIds.UpdTime
    }

}
