namespace update.Crm.Schema
{
	#region Fields
	/// <summary>
	/// Fieldids for AgendaItemParticipant
	/// </summary>
	[FieldIds("V5")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class AgendaItemParticipantFieldIds
	{
		public const int EventParticipantStatNo = 0;
		public const int EventParticipantSeqNo = 1;
		public const int StatNo = 2;
		public const int SeqNo = 3;
		public const int AgendaItemStatNo = 4;
		public const int AgendaItemSeqNo = 5;
		public const int CampaignStatNo = 6;
		public const int CampaignSeqNo = 7;
		public const int ActivityStatNo = 8;
		public const int ActivitySeqNo = 9;
		public const int TopicRating = 10;
		public const int SpeechRating = 11;
		public const int TenantNo = 4003;
		public const int EventParticipant = 13;
		public const int AgendaItem = 14;
		public const int Campaign = 15;
		public const int Activity = 16;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Allocation
	/// </summary>
	[FieldIds("BZ", Vertical = update.Lib.Contracts.VerticalType.CloudServicesCrm)]
	[FieldIds("ZU", Vertical = update.Lib.Contracts.VerticalType.CrmCatTopicMgmt)]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class AllocationFieldIds
	{
		public const int Country = 0;
		public const int FromPC = 1;
		public static int ToPC;
		public static int Rep1ID;
		public static int Rep2ID;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public static int Rep3ID;
		public static int Rep4ID;
		public static int Rep5ID;
		public static int Rep6ID;
		public static int Rep7ID;
		public static int Rep8ID;
		public static int Rep9ID;
		public static int Rep10ID;
		public const int TenantNo = 4003;
		public static int Rep1GrpID;
		public static int Rep2GrpID;
		public static int Rep3GrpID;
		public static int Rep4GrpID;
		public static int Rep5GrpID;
		public static int Rep6GrpID;
		public static int Rep7GrpID;
		public static int Rep8GrpID;
		public static int Rep9GrpID;
		public static int Rep10GrpID;
		public static int Rep1;
		public static int Rep2;
		public static int Rep3;
		public static int Rep4;
		public static int Rep5;
		public static int Rep6;
		public static int Rep7;
		public static int Rep8;
		public static int Rep9;
		public static int Rep10;
		public static int Rep1Grp;
		public static int Rep2Grp;
		public static int Rep3Grp;
		public static int Rep4Grp;
		public static int Rep5Grp;
		public static int Rep6Grp;
		public static int Rep7Grp;
		public static int Rep8Grp;
		public static int Rep9Grp;
		public static int Rep10Grp;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Answer
	/// </summary>
	[FieldIds("F3")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class AnswerFieldIds
	{
		public const int Questionnaire = 0;
		public const int Question = 1;
		public const int AnswNo = 2;
		public const int Answer = 3;
		public const int Points = 4;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int SerialQuestion = 10;
		public const int QuestionnaireStatNo = 11;
		public const int QuestionnaireSeqNo = 12;
		public const int QuestionsStatNo = 13;
		public const int QuestionsSeqNo = 14;
		public const int StatNo = 15;
		public const int SeqNo = 16;
		public const int GlobalTextsStatNo = 17;
		public const int GlobalTextsSeqNo = 18;
		public const int QuestionsStatNo2 = 19;
		public const int QuestionsSeqNo2 = 20;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Calendar
	/// </summary>
	[FieldIds("CD")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CalendarFieldIds
	{
		public const int StatNo = 0;
		public const int SeqNo = 1;
		public const int Name = 2;
		public const int Date = 3;
		public const int Weekday = 4;
		public const int Workday = 5;
		public const int Holiday = 6;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Campaign
	/// </summary>
	[FieldIds("CM")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CampaignFieldIds
	{
		public const int StatNo = 0;
		public const int SeqNo = 1;
		public const int CampType = 2;
		public const int CampName = 3;
		public const int RepID = 4;
		public const int CampStart = 5;
		public const int CampEnd = 6;
		public const int TargetGrpSizeAct = 7;
		public const int TargetGrpSizeTarg = 8;
		public const int CampStatus = 9;
		public const int CostProdAct = 10;
		public const int CostProdTarg = 11;
		public const int CostAddrAct = 12;
		public const int CostAddrTarg = 13;
		public const int CostPostageAct = 14;
		public const int CostPostageTarg = 15;
		public const int Currency = 4005;
		public const int TotalAct = 17;
		public const int PlannedAct = 18;
		public const int DoneAct = 19;
		public const int MissedAct = 20;
		public const int NoresultAct = 21;
		public const int SuccessfulAct = 22;
		public const int AppointmentAct = 23;
		public const int NotreachedAct = 24;
		public const int LeaveAloneAct = 25;
		public const int TotalTarg = 26;
		public const int PlannedTarg = 27;
		public const int DoneTarg = 28;
		public const int MissedTarg = 29;
		public const int NoresultTarg = 30;
		public const int SuccessfulTarg = 31;
		public const int AppointmentTarg = 32;
		public const int NotreachedTarg = 33;
		public const int LeaveAloneTarg = 34;
		public const int TotalMailAct = 35;
		public const int MailEmptyAct = 36;
		public const int MailSuccAct = 37;
		public const int MailApptAct = 38;
		public const int MailNotReachedAct = 39;
		public const int MailLeaveAloneAct = 40;
		public const int TotalMailTarg = 41;
		public const int MailEmptyTarg = 42;
		public const int MailSuccTarg = 43;
		public const int MailApptTarg = 44;
		public const int MailNotReachedTarg = 45;
		public const int MailLeaveAloneTarg = 46;
		public const int FreeK1 = 47;
		public const int FreeK2 = 48;
		public const int FreeK3 = 49;
		public const int FreeK4 = 50;
		public const int FreeK5 = 51;
		public const int FreeC1 = 52;
		public const int FreeC2 = 53;
		public const int FreeC3 = 54;
		public const int FreeC4 = 55;
		public const int FreeC5 = 56;
		public const int FreeN1 = 57;
		public const int FreeN2 = 58;
		public const int FreeN3 = 59;
		public const int FreeN4 = 60;
		public const int FreeN5 = 61;
		public const int FreeD1 = 62;
		public const int FreeD2 = 63;
		public const int FreeD3 = 64;
		public const int FreeD4 = 65;
		public const int FreeD5 = 66;
		public const int FreeL1 = 67;
		public const int FreeL2 = 68;
		public const int FreeL3 = 69;
		public const int FreeL4 = 70;
		public const int FreeL5 = 71;
		public const int FreeDec1 = 72;
		public const int FreeDec2 = 73;
		public const int FreeDec3 = 74;
		public const int FreeDec4 = 75;
		public const int FreeDec5 = 76;
		public const int FreeP1 = 77;
		public const int FreeP2 = 78;
		public const int FreeP3 = 79;
		public const int FreeP4 = 80;
		public const int FreeP5 = 81;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int CM2VFreeB1 = 92;
		public const int CM2VFreeB2 = 93;
		public const int CM2VFreeB3 = 94;
		public const int CM2VFreeB4 = 95;
		public const int CM2VFreeB5 = 96;
		public const int CM2VCostProdAct = 97;
		public const int CM2VCostProdTarg = 98;
		public const int CM2VCostAddrAct = 99;
		public const int CM2VCostAddrTarg = 100;
		public const int CM2VCostPostAct = 101;
		public const int CM2VCostPostTarg = 102;
		public const int TenantNo = 4003;
		public const int RepGrpID = 104;
		public const int CampKey = 105;
		public const int Template = 106;
		public const int TotalPtsAct = 107;
		public const int TotalPtsTarg = 108;
		public const int TotalPtsPerc = 109;
		public const int WtdTotalPtsAct = 110;
		public const int WtdTotalPtsTarg = 111;
		public const int WtdTotalPtsPerc = 112;
		public const int CalculationDate = 113;
		public const int ArchiveDate = 114;
		public const int Rep = 115;
		public const int RepGrp = 116;
		public const int WorkOrderOpenAct = 117;
		public const int WorkOrderDoneAct = 118;
		public const int WorkOrderOpenTarg = 119;
		public const int WorkOrderDoneTarg = 120;
		public const int ApprovalRequired = 121;
		public const int ApprovedByID = 122;
		public const int ApprovedByGrpID = 123;
		public const int ApprovalDate = 124;
		public const int VerificationRequired = 125;
		public const int VerifiedByID = 126;
		public const int VerifiedByGrpID = 127;
		public const int VerificationDate = 128;
		public const int Language = 129;
		public const int CompanyStatNo = 130;
		public const int CompanySeqNo = 131;
		public const int CostsForAccomodation = 132;
		public const int CostsForTransportation = 133;
		public const int CostsInternal = 134;
		public const int CostsForEvent = 135;
		public const int CalcCost = 136;
		public const int ApprovedBy = 137;
		public const int ApprovedByGrp = 138;
		public const int VerifiedBy = 139;
		public const int VerifiedByGrp = 140;
		public const int EventLocation = 141;
		public const int CostsForAccomodation2C = 142;
		public const int CostsForTransportation2C = 143;
		public const int CostsInternal2C = 144;
		public const int CostsForEvent2C = 145;
		public const int CalcCost2C = 146;
		public const int CostsForAttendance = 147;
		public const int CostsForHospitality = 148;
		public const int CostsForHospitality2 = 149;
		public const int CostsFees = 150;
		public const int CostsForSpeaker = 151;
		public const int CostsDonations = 152;
		public const int CostsForRoom = 153;
		public const int CostsOther = 154;
		public const int Costs1 = 155;
		public const int Costs2 = 156;
		public const int CostsForAttendance2C = 157;
		public const int CostsForHospitality2C = 158;
		public const int CostsForHospitality2_2C = 159;
		public const int CostsFees2C = 160;
		public const int CostsForSpeaker2C = 161;
		public const int CostsDonations2C = 162;
		public const int CostsForRoom2C = 163;
		public const int CostsOther2C = 164;
		public const int Costs1_2C = 165;
		public const int Costs2_2C = 166;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for CatalogCustom
	/// </summary>
	[FieldIds("KA")]
	[System.CodeDom.Compiler.GeneratedCode("update.eight", "8.0")]
	public static class CatalogCustomFieldIds
	{
		[FieldId("ParentTenantNo", Optional = true)]
		public static int ParentTenantNo = 0;
	}
	/// <summary>
	/// Fieldids for Catalog
	/// </summary>
	[FieldIds("KA")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CatalogFieldIds
	{
		public const int Index = 0;
		public const int PCode = 1;
		public const int PPCode = 2;
		public const int Lang = 3;
		public const int Code = 4;
		public const int ExtKey = 5;
		public const int Lock = 6;
		public const int Text = 7;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int TenantNo = 4003;
		public const int ParentText = 14;
		public const int BaseText = 15;
		public const int SortOrder = 16;
		public const int Description = 17;
		public const int ValidFrom = 18;
		public const int ValidTo = 19;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for CatalogLink
	/// </summary>
	[FieldIds("CL")]
	public static class CatalogLinkFieldIds
	{
		public const int StatNo = 0;
		public const int SeqNo = 1;
		public const int CatalogNumber = 2;
		public const int CatalogLanguageNumber = 3;
		public const int CatalogCode = 4;
		public const int LinkInfoArea = 4006;
		public const int LinkStatNo = 4007;
		public const int LinkSeqNo = 4008;
		public const int Link = 8;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for CatalogService
	/// </summary>
	[FieldIds("KW")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CatalogServiceFieldIds
	{
		public const int ID = 0;
		public const int Catalog = 1;
		public const int No = 2;
		public const int Modification = 3;
		public const int Text = 4;
		public const int PCode = 5;
		public const int Replaced = 6;
		public const int NewPCode = 7;
		public const int PPCode = 8;
		public const int NewPPCode = 9;
		public const int LanguageNo = 10;
		public const int Lock = 11;
		#region Standard Fields
		public const int New = 4010;
		public const int Astnr = 4012;
		#endregion
		public const int TenantNo = 14;
		public const int ParentTenantNo = 15;
		public const int NewTenantNo = 16;
		public const int NewParentTenantNo = 17;
		public const int SortOrder = 18;
		public const int Description = 19;
		public const int ValidFrom = 20;
		public const int ValidTo = 21;
		public const int ExtKey = 22;
		public const int NewTime = 4015;
	}
	/// <summary>
	/// Fieldids for ChartElement
	/// </summary>
	[FieldIds("D6")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ChartElementFieldIds
	{
		public const int No = 0;
		public const int PredecessorNo = 1;
		public const int Title = 2;
		public const int Description = 3;
		public const int Optional = 4;
		public const int Hierarchy = 5;
		public const int TableId = 6;
		public const int TableName = 7;
		public const int Condition = 8;
		public const int GroupByFieldNo = 9;
		public const int GroupByField = 10;
		public const int VirtualElement = 11;
		public const int ElementType = 12;
		public const int MaxRecords = 13;
		public const int MinRecords = 14;
		public const int TransparentElement = 15;
		public const int Data = 16;
		public const int FormatName = 17;
		public const int Recursive = 18;
		public const int MaxDepth = 19;
		public const int Clone = 20;
		public const int MaxClones = 21;
		public const int ChildData = 22;
		public const int ChildFormatName = 23;
		public const int NewProcess = 24;
		public const int NewProcessName = 25;
		public const int UpdProcess = 26;
		public const int UpdProcessName = 27;
		public const int TextNoData = 28;
		public const int TextNew = 29;
		public const int TextUpd = 30;
	}
	/// <summary>
	/// Fieldids for City
	/// </summary>
	[FieldIds("OR")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CityFieldIds
	{
		public const int Country = 0;
		public static int County;
		public static int FromPC;
		public static int Postcode;
		public static int ToPC;
		public static int City;
		public const int TelPrefix = 6;
		public const int Fee = 7;
		public const int Lang = 8;
		public const int Area = 9;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int TenantNo = 4003;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for CommProtocol
	/// </summary>
	[FieldIds("C3")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CommProtocolFieldIds
	{
		public const int No = 0;
		public const int Date = 1;
		public const int Time = 2;
		public const int StatNo = 3;
		public const int Station = 4;
		public const int Send = 5;
		public const int CommMode = 6;
		public const int CommFormat = 7;
		public const int ID = 8;
		public const int CatService = 9;
		public const int DurationMin = 10;
		public const int Status = 11;
		public const int Filedeleted = 12;
		public const int FailureNo = 13;
		public const int Failure = 14;
		public const int CreationDate = 15;
		public const int CreationTime = 16;
		public const int DestinationStation = 17;
		public const int SimFile = 18;
		public const int FileName = 19;
		public const int SimFile2 = 20;
		public const int ProtocolType = 21;
		public const int Destinationreceived = 22;
		public const int Destinationinput = 23;
		public const int Destinationerror = 24;
		public const int Retryno = 25;
		public const int Retrydate = 26;
		public const int BaseDate = 27;
		public const int BaseTime = 28;
		public const int FileSize = 29;
		public const int BytesRead = 30;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		#endregion
		public const int Sums = 33;
		public const int Result = 34;
		public const int Quantity = 35;
		public const int DataModel = 36;
		#region Standard Fields
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Comments
	/// </summary>
	[FieldIds("NO")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CommentsFieldIds
	{
		public const int CoGrp = 0;
		public const int CoNo = 1;
		public const int PeGrp = 2;
		public const int PeNo = 3;
		public const int Date = 4;
		public const int RepID = 5;
		public const int NoteType = 6;
		public const int Private = 7;
		public const int StatNo = 8;
		public const int SeqNo = 9;
		public const int LinkType = 4006;
		public const int LinkStatNo = 4007;
		public const int LinkSeqNo = 4008;
		public const int LinkPosNo = 13;
		public const int RepGrpID = 14;
		public const int Text = 15;
		public const int FreeK1 = 16;
		public const int FreeK2 = 17;
		public const int FreeK3 = 18;
		public const int FreeK4 = 19;
		public const int FreeK5 = 20;
		public const int FreeC1 = 21;
		public const int FreeC2 = 22;
		public const int FreeC3 = 23;
		public const int FreeC4 = 24;
		public const int FreeC5 = 25;
		public const int FreeN1 = 26;
		public const int FreeN2 = 27;
		public const int FreeN3 = 28;
		public const int FreeN4 = 29;
		public const int FreeN5 = 30;
		public const int FreeD1 = 31;
		public const int FreeD2 = 32;
		public const int FreeD3 = 33;
		public const int FreeD4 = 34;
		public const int FreeD5 = 35;
		public const int FreeL1 = 36;
		public const int FreeL2 = 37;
		public const int FreeL3 = 38;
		public const int FreeDec1 = 39;
		public const int FreeDec2 = 40;
		public const int FreeDec3 = 41;
		public const int FreeDec4 = 42;
		public const int FreeDec5 = 43;
		public const int FreeP1 = 44;
		public const int FreeP2 = 45;
		public const int FreeP3 = 46;
		public const int Person = 47;
		public const int TableName = 48;
		public const int Rep = 49;
		public const int RepGrp = 50;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int IdeaStatNo = 56;
		public const int IdeaSeqNo = 57;
		public const int Idea = 58;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Communication
	/// </summary>
	[FieldIds("C1")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CommunicationFieldIds
	{
		public const int Source = 0;
		public const int DestinationStat = 1;
		public const int StatName = 2;
		public const int CommMode = 3;
		public const int Receive = 4;
		public const int Send = 5;
		public const int CommFormat = 6;
		public const int Synchronisation = 7;
		public const int Email = 8;
		public const int Daystoreception = 9;
		public const int ReminderCycleinDays = 10;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int EmailAdmin = 16;
		public const int EmailOk = 17;
		public const int EmailError = 18;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for CompanyCustom
	/// </summary>
	[FieldIds("FI")]
	[System.CodeDom.Compiler.GeneratedCode("update.eight", "8.0")]
	public static class CompanyCustomFieldIds
	{
		[FieldId("FI", "PrivatePerson", Optional = true)]
		public static int PrivatePerson = 0;
	}
	/// <summary>
	/// Fieldids for Company
	/// </summary>
	[FieldIds("FI")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CompanyFieldIds
	{
		public const int CoGrp = 0;
		public const int CoNo = 1;
		public const int Company = 2;
		public static int Synonym;
		public static int Division;
		public const int Country = 5;
		public static int County;
		public static int ZipCode;
		public const int City = 8;
		public const int Borough = 9;
		public const int Street = 10;
		public const int POBox = 12;
		public static int CountryCode;
		public static int AreaCode;
		public static int Tel;
		public static int Fax;
		[FieldId("FI", "E-mail1")]
		public static int Email1;
		[FieldId("FI", "E-mail2")]
		public static int Email2;
		public static int Internet;
		public static int Label;
		public static int Area;
		public static int RepID;
		public static int Rep2ID;
		public static int CoType;
		public static int SIC1;
		public static int SIC2;
		public static int SIC3;
		public static int ABC;
		public static int Revenue;
		public static int Employees;
		public static int LeadStatus;
		public static int Lock;
		public static int Solvency;
		public static int FreeK1;
		public static int FreeK2;
		public static int FreeK3;
		public static int FreeC1;
		public static int FreeC2;
		public static int FreeC3;
		public static int FreeN1;
		public static int FreeN2;
		public static int FreeN3;
		public static int Border;
		public static int FSP1;
		public static int FSP2;
		public static int ExclActivity;
		public static int ExclSelection;
		public static int ExtSystem;
		public static int ExtKey;
		public static int Postcode;
		public static int CoGrpExt;
		public static int CoNoExt;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public static int FreeD1;
		public static int FreeD2;
		public static int FreeD3;
		public static int FreeDec1;
		public static int FreeDec2;
		public static int FreeDec3;
		public static int FreeL1;
		public static int FreeL2;
		public static int FreeL3;
		public const int TenantNo = 4003;
		public static int RepGrpID;
		public static int Rep2GrpID;
		public static int Rep;
		public static int Rep2;
		public static int RepGrp;
		public static int Rep2Grp;
		public const int Currency = 4005;
		public static int CostsForLunch;
		public static int CostsForDinner;
		public static int CostsForCatering;
		public static int CostsForOvernightStay;
		public static int Rooms;
		public static int CoType2;
		public static int CoType3;
		public static int CoType4;
		public static int CoType5;
		public static int AccomodationRating;
		public static int VenueRating;
		public static int CostsForLunch2C;
		public static int CostsForDinner2C;
		public static int CostsForCatering2C;
		public static int CostsForOvernightStay2C;
		public static int KpTC;
		public static int KpDC;
		public static int LinkedInURL;
		public static int XingURL;
		public static int TwitterURL;
		public static int GooglePlusURL;
		public static int FacebookURL;
		public static int Latitude;
		public static int Longitude;
		public static int GeoCoordPrecision;
		public static int GeoCoordLastUpdated;
		public static int Image;
		public static int Inactive;
		public static int ReasonForExclusion;
		public static int ActiveSince;
		public static int InactiveSince;
		public static int DeactivatedByRepID;
		public static int DeactivatedByRep;
		public static int SkypeForBusinessID;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Competitor
	/// </summary>
	[FieldIds("Y3")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CompetitorFieldIds
	{
		public const int OpportunityStatNo = 0;
		public const int OpportunitySeqNo = 1;
		public const int Competitor = 2;
		public const int Strength1 = 3;
		public const int Strength2 = 4;
		public const int Strength3 = 5;
		public const int Weakness1 = 6;
		public const int Weakness2 = 7;
		public const int Weakness3 = 8;
		public const int UnitPrice = 9;
		public const int Currency = 4005;
		public const int Text = 11;
		public const int FreeK1 = 12;
		public const int FreeK2 = 13;
		public const int FreeK3 = 14;
		public const int FreeC1 = 15;
		public const int FreeC2 = 16;
		public const int FreeC3 = 17;
		public const int FreeN1 = 18;
		public const int FreeN2 = 19;
		public const int FreeN3 = 20;
		public const int FreeD1 = 21;
		public const int FreeD2 = 22;
		public const int FreeD3 = 23;
		public const int FreeL1 = 24;
		public const int FreeL2 = 25;
		public const int FreeL3 = 26;
		public const int FreeDec1 = 27;
		public const int FreeDec2 = 28;
		public const int FreeDec3 = 29;
		public const int FreeP1 = 30;
		public const int FreeP2 = 31;
		public const int FreeP3 = 32;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int CoGrp = 40;
		public const int CoNo = 41;
		public const int UnitPrice2C = 42;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Conditions
	/// </summary>
	[FieldIds("KD", Vertical = update.Lib.Contracts.VerticalType.CloudServicesCrm)]
	[FieldIds("KD", Vertical = update.Lib.Contracts.VerticalType.CrmCatTopicMgmt)]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ConditionsFieldIds
	{
		public static int ItemNo;
		public static int StatNo;
		public static int Fixedprice;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int Currency = 4005;
		public static int FreeK1;
		public static int FreeK2;
		public static int FreeK3;
		public static int FreeC1;
		public static int FreeC2;
		public static int FreeC3;
		public static int FreeN1;
		public static int FreeN2;
		public static int FreeN3;
		public static int FreeD1;
		public static int FreeD2;
		public static int FreeD3;
		public static int FreeL1;
		public static int FreeL2;
		public static int FreeL3;
		public static int FreeDec1;
		public static int FreeDec2;
		public static int FreeDec3;
		public static int FreeP1;
		public static int FreeP2;
		public static int FreeP3;
		public static int ItemName;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	/// <summary>
	/// Fieldids for Config
	/// </summary>
	[FieldIds("MC")]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ConfigFieldIds
	{
		public const int StatNo = 0;
		public const int SeqNo = 1;
		public const int StationNo = 2;
		public const int GroupID = 3;
		public const int UserID = 4;
		public const int Section = 5;
		public const int Option = 6;
		public const int DynamicOption = 7;
		public const int Type = 8;
		public const int YesNo = 9;
		public const int Numeric = 10;
		public const int Text = 11;
		public const int Comment = 12;
		public const int DefaultValue = 13;
		public const int Explanation = 14;
		public const int Station = 15;
		public const int Group = 16;
		public const int User = 17;
		#region Standard Fields
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		#endregion
		public const int Inactive = 23;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
	#endregion
}
