namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds info area id information.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[InfoAreaIdsAttribute]
	public static class InfoAreaIds
	{
		/// <summary>
		/// This is the info area Absences
		/// </summary>
		public const string Absences = "A3";

		/// <summary>
		/// This is the info area Activity
		/// </summary>
		public const string Activity = "AK";

		/// <summary>
		/// This is the info area ActivityExecution
		/// </summary>
		public const string ActivityExecution = "AD";

		/// <summary>
		/// This is the info area ActivityProtocol
		/// </summary>
		public const string ActivityProtocol = "AO";

		/// <summary>
		/// This is the info area ActivityRep
		/// </summary>
		public const string ActivityRep = "AI";

		/// <summary>
		/// This is the info area ActivityResponse
		/// </summary>
		public const string ActivityResponse = "AN";

		/// <summary>
		/// This is the info area ActivityStatistics
		/// </summary>
		public const string ActivityStatistics = "AX";

		/// <summary>
		/// This is the info area ActivityTargetGroup
		/// </summary>
		public const string ActivityTargetGroup = "AG";

		/// <summary>
		/// This is the info area AdditionalAddress
		/// </summary>
		public const string AdditionalAddress = "ZA";

		/// <summary>
		/// This is the info area AdditionalTenant
		/// </summary>
		public const string AdditionalTenant = "M2";

		/// <summary>
		/// This is the info area AgendaItem
		/// </summary>
		public const string AgendaItem = "V4";

		/// <summary>
		/// This is the info area AgendaItemParticipant
		/// </summary>
		public const string AgendaItemParticipant = "V5";

		/// <summary>
		/// This is the info area Allocation
		/// </summary>
		public static string Allocation;

		/// <summary>
		/// This is the info area Answer
		/// </summary>
		public const string Answer = "F3";

		/// <summary>
		/// This is the info area Calendar
		/// </summary>
		public const string Calendar = "CD";

		/// <summary>
		/// This is the info area Campaign
		/// </summary>
		public const string Campaign = "CM";

		/// <summary>
		/// This is the info area Catalog
		/// </summary>
		public const string Catalog = "KA";

		/// <summary>
		/// This is the info area CatalogService
		/// </summary>
		public const string CatalogService = "KW";

		/// <summary>
		/// This is the info area ChartElement
		/// </summary>
		public const string ChartElement = "D6";

		/// <summary>
		/// This is the info area City
		/// </summary>
		public const string City = "OR";

		/// <summary>
		/// This is the info area Comments
		/// </summary>
		public const string Comments = "NO";

		/// <summary>
		/// This is the info area CommProtocol
		/// </summary>
		public const string CommProtocol = "C3";

		/// <summary>
		/// This is the info area Communication
		/// </summary>
		public const string Communication = "C1";

		/// <summary>
		/// This is the info area Company
		/// </summary>
		public const string Company = "FI";

		/// <summary>
		/// This is the info area Competitor
		/// </summary>
		public const string Competitor = "Y3";

		/// <summary>
		/// This is the info area Conditions
		/// </summary>
		public const string Conditions = "KD";

		/// <summary>
		/// This is the info area Config
		/// </summary>
		public const string Config = "MC";

		/// <summary>
		/// This is the info area Contact
		/// </summary>
		public const string Contact = "MA";

		/// <summary>
		/// This is the info area ContactParticipant
		/// </summary>
		public const string ContactParticipant = "MB";

		/// <summary>
		/// This is the info area ContactPerson
		/// </summary>
		public const string ContactPerson = "CP";

		/// <summary>
		/// This is the info area ContactTimes
		/// </summary>
		public const string ContactTimes = "CT";

		/// <summary>
		/// This is the info area CostCentre
		/// </summary>
		public const string CostCentre = "B3";

		/// <summary>
		/// This is the info area Country
		/// </summary>
		public const string Country = "LA";

		/// <summary>
		/// This is the info area CustomerDocuments
		/// </summary>
		public const string CustomerDocuments = "D2";

		/// <summary>
		/// This is the info area DistributedLogic
		/// </summary>
		public const string DistributedLogic = "C4";

		/// <summary>
		/// This is the info area DocumentLink
		/// </summary>
		public const string DocumentLink = "D3";

		/// <summary>
		/// This is the info area Documents
		/// </summary>
		public const string Documents = "D1";

		/// <summary>
		/// This is the info area Equipment
		/// </summary>
		public const string Equipment = "V6";

		/// <summary>
		/// This is the info area EventCriteria
		/// </summary>
		public const string EventCriteria = "I7";

		/// <summary>
		/// This is the info area EventParticipant
		/// </summary>
		public const string EventParticipant = "V1";

		/// <summary>
		/// This is the info area EventTable
		/// </summary>
		public const string EventTable = "I6";

		/// <summary>
		/// This is the info area ExchRateTable
		/// </summary>
		public static string ExchRateTable;

		/// <summary>
		/// This is the info area Expenses
		/// </summary>
		public const string Expenses = "B2";

		/// <summary>
		/// This is the info area ExtCompanyKey
		/// </summary>
		public const string ExtCompanyKey = "XF";

		/// <summary>
		/// This is the info area ExternalKey
		/// </summary>
		public const string ExternalKey = "XK";

		/// <summary>
		/// This is the info area ExtPersonKey
		/// </summary>
		public const string ExtPersonKey = "XP";

		/// <summary>
		/// This is the info area Favorite
		/// </summary>
		public const string Favorite = "FV";

		/// <summary>
		/// This is the info area FieldHelp
		/// </summary>
		public const string FieldHelp = "FH";

		/// <summary>
		/// This is the info area Format
		/// </summary>
		public const string Format = "FT";

		/// <summary>
		/// This is the info area GenericExtKey
		/// </summary>
		public const string GenericExtKey = "XG";

		/// <summary>
		/// This is the info area GlobalTexts
		/// </summary>
		public const string GlobalTexts = "04";

		/// <summary>
		/// This is the info area GroupAllocation
		/// </summary>
		public const string GroupAllocation = "GZ";

		/// <summary>
		/// This is the info area HierarchyChange
		/// </summary>
		public const string HierarchyChange = "05";

		/// <summary>
		/// This is the info area History
		/// </summary>
		public const string History = "H0";

		/// <summary>
		/// This is the info area HitStatistics
		/// </summary>
		public const string HitStatistics = "I8";

		/// <summary>
		/// This is the info area HomepageHits
		/// </summary>
		public const string HomepageHits = "I1";

		/// <summary>
		/// This is the info area Human
		/// </summary>
		public const string Human = "PE";

		/// <summary>
		/// This is the info area Idea
		/// </summary>
		public const string Idea = "IA";

		/// <summary>
		/// This is the info area IDTable
		/// </summary>
		public const string IDTable = "02";

		/// <summary>
		/// This is the info area ImportResults
		/// </summary>
		public const string ImportResults = "C5";

		/// <summary>
		/// This is the info area Info1
		/// </summary>
		public const string Info1 = "X1";

		/// <summary>
		/// This is the info area Info2
		/// </summary>
		public const string Info2 = "X2";

		/// <summary>
		/// This is the info area Info3
		/// </summary>
		public const string Info3 = "X3";

		/// <summary>
		/// This is the info area InstBase
		/// </summary>
		public const string InstBase = "IB";

		/// <summary>
		/// This is the info area InterestConfig
		/// </summary>
		public const string InterestConfig = "I9";

		/// <summary>
		/// This is the info area Interests
		/// </summary>
		public const string Interests = "IT";

		/// <summary>
		/// This is the info area ItemMaster
		/// </summary>
		public const string ItemMaster = "AR";

		/// <summary>
		/// This is the info area ItemMasterHierarchy
		/// </summary>
		public const string ItemMasterHierarchy = "IS";

		/// <summary>
		/// This is the info area ItemMasterText
		/// </summary>
		public const string ItemMasterText = "AT";

		/// <summary>
		/// This is the info area LanguageStation
		/// </summary>
		public const string LanguageStation = "01";

		/// <summary>
		/// This is the info area LanguageTable
		/// </summary>
		public const string LanguageTable = "00";

		/// <summary>
		/// This is the info area LocalLogin
		/// </summary>
		public const string LocalLogin = "ES";

		/// <summary>
		/// This is the info area LoginFile
		/// </summary>
		public const string LoginFile = "US";

		/// <summary>
		/// This is the info area LoginRight
		/// </summary>
		public const string LoginRight = "I3";

		/// <summary>
		/// This is the info area LoginRole
		/// </summary>
		public const string LoginRole = "R2";

		/// <summary>
		/// This is the info area LyrisEmailDeliveryDetails
		/// </summary>
		public const string LyrisEmailDeliveryDetails = "LR";

		/// <summary>
		/// This is the info area LyrisMapping
		/// </summary>
		public const string LyrisMapping = "LM";

		/// <summary>
		/// This is the info area Mailing
		/// </summary>
		public const string Mailing = "BR";

		/// <summary>
		/// This is the info area Message
		/// </summary>
		public const string Message = "MD";

		/// <summary>
		/// This is the info area MetricResult
		/// </summary>
		public const string MetricResult = "MR";

		/// <summary>
		/// This is the info area Offer
		/// </summary>
		public const string Offer = "PR";

		/// <summary>
		/// This is the info area Opportunity
		/// </summary>
		public const string Opportunity = "Y1";

		/// <summary>
		/// This is the info area OpportunityParticipant
		/// </summary>
		public const string OpportunityParticipant = "Y2";

		/// <summary>
		/// This is the info area OpportunityProducts
		/// </summary>
		public const string OpportunityProducts = "Y5";

		/// <summary>
		/// This is the info area Order
		/// </summary>
		public const string Order = "AU";

		/// <summary>
		/// This is the info area PartnerRole
		/// </summary>
		public static string PartnerRole;

		/// <summary>
		/// This is the info area Person
		/// </summary>
		public const string Person = "KP";

		/// <summary>
		/// This is the info area PortfolioConfiguration
		/// </summary>
		public const string PortfolioConfiguration = "F4";

		/// <summary>
		/// This is the info area PortfolioSectorDescripton
		/// </summary>
		public const string PortfolioSectorDescripton = "F5";

		/// <summary>
		/// This is the info area Potential
		/// </summary>
		public const string Potential = "PO";

		/// <summary>
		/// This is the info area Presentation
		/// </summary>
		public const string Presentation = "V3";

		/// <summary>
		/// This is the info area ProblemResolution
		/// </summary>
		public const string ProblemResolution = "KM";

		/// <summary>
		/// This is the info area Process
		/// </summary>
		public const string Process = "R4";

		/// <summary>
		/// This is the info area Processtracking
		/// </summary>
		public const string Processtracking = "T3";

		/// <summary>
		/// This is the info area Prospect
		/// </summary>
		public const string Prospect = "II";

		/// <summary>
		/// This is the info area ProspectComment
		/// </summary>
		public const string ProspectComment = "I2";

		/// <summary>
		/// This is the info area ProspectInterest
		/// </summary>
		public const string ProspectInterest = "I5";

		/// <summary>
		/// This is the info area ProspectMessage
		/// </summary>
		public const string ProspectMessage = "I4";

		/// <summary>
		/// This is the info area ProtocolRead
		/// </summary>
		public const string ProtocolRead = "T5";

		/// <summary>
		/// This is the info area ProtocolWrite
		/// </summary>
		public const string ProtocolWrite = "T6";

		/// <summary>
		/// This is the info area QueryResult
		/// </summary>
		public const string QueryResult = "Q1";

		/// <summary>
		/// This is the info area QueryResultColumn
		/// </summary>
		public const string QueryResultColumn = "Q2";

		/// <summary>
		/// This is the info area QueryResultRecord
		/// </summary>
		public const string QueryResultRecord = "Q4";

		/// <summary>
		/// This is the info area QueryResultRow
		/// </summary>
		public const string QueryResultRow = "Q3";

		/// <summary>
		/// This is the info area Questionnaire
		/// </summary>
		public const string Questionnaire = "F1";

		/// <summary>
		/// This is the info area Questions
		/// </summary>
		public const string Questions = "F2";

		/// <summary>
		/// This is the info area Recurrence
		/// </summary>
		public const string Recurrence = "WH";

		/// <summary>
		/// This is the info area Relation
		/// </summary>
		public const string Relation = "PB";

		/// <summary>
		/// This is the info area RelationLevel
		/// </summary>
		public static string RelationLevel;

		/// <summary>
		/// This is the info area Reminder
		/// </summary>
		public const string Reminder = "ER";

		/// <summary>
		/// This is the info area RepAddTenant
		/// </summary>
		public const string RepAddTenant = "M3";

		/// <summary>
		/// This is the info area Reporting
		/// </summary>
		public const string Reporting = "BW";

		/// <summary>
		/// This is the info area RepReference
		/// </summary>
		public const string RepReference = "10";

		/// <summary>
		/// This is the info area RepRole
		/// </summary>
		public const string RepRole = "R3";

		/// <summary>
		/// This is the info area RepUser
		/// </summary>
		public const string RepUser = "ID";

		/// <summary>
		/// This is the info area Requirements
		/// </summary>
		public const string Requirements = "BF";

		/// <summary>
		/// This is the info area RevenueStatistics
		/// </summary>
		public const string RevenueStatistics = "ST";

		/// <summary>
		/// This is the info area SalesCycle
		/// </summary>
		public const string SalesCycle = "VR";

		/// <summary>
		/// This is the info area SalesGroup
		/// </summary>
		public const string SalesGroup = "SB";

		/// <summary>
		/// This is the info area SalesPlanning
		/// </summary>
		public const string SalesPlanning = "P5";

		/// <summary>
		/// This is the info area SalesPlanningConfig
		/// </summary>
		public const string SalesPlanningConfig = "P6";

		/// <summary>
		/// This is the info area SalesPlanningConfig2
		/// </summary>
		public const string SalesPlanningConfig2 = "P7";

		/// <summary>
		/// This is the info area SalesSector
		/// </summary>
		public const string SalesSector = "VB";

		/// <summary>
		/// This is the info area SalesSectorCo
		/// </summary>
		public const string SalesSectorCo = "VF";

		/// <summary>
		/// This is the info area SalesSectorCoPartner
		/// </summary>
		public static string SalesSectorCoPartner;

		/// <summary>
		/// This is the info area SalesSectorItem
		/// </summary>
		public const string SalesSectorItem = "VA";

		/// <summary>
		/// This is the info area SalesTerritoryManagement
		/// </summary>
		public const string SalesTerritoryManagement = "SD";

		/// <summary>
		/// This is the info area Selection
		/// </summary>
		public const string Selection = "SL";

		/// <summary>
		/// This is the info area Selection1
		/// </summary>
		public const string Selection1 = "S1";

		/// <summary>
		/// This is the info area Selection2
		/// </summary>
		public const string Selection2 = "S2";

		/// <summary>
		/// This is the info area Sessiontracking
		/// </summary>
		public const string Sessiontracking = "T2";

		/// <summary>
		/// This is the info area Skill
		/// </summary>
		public const string Skill = "SI";

		/// <summary>
		/// This is the info area SocialMessage
		/// </summary>
		public const string SocialMessage = "SE";

		/// <summary>
		/// This is the info area SocialProfile
		/// </summary>
		public const string SocialProfile = "SC";

		/// <summary>
		/// This is the info area Stationconfiguration
		/// </summary>
		public const string Stationconfiguration = "T0";

		/// <summary>
		/// This is the info area Stations
		/// </summary>
		public const string Stations = "AS";

		/// <summary>
		/// This is the info area StatisticPop
		/// </summary>
		public const string StatisticPop = "TM";

		/// <summary>
		/// This is the info area Stock
		/// </summary>
		public static string Stock;

		/// <summary>
		/// This is the info area StockCalculation
		/// </summary>
		public const string StockCalculation = "BD";

		/// <summary>
		/// This is the info area StockContPosition
		/// </summary>
		public static string StockContPosition;

		/// <summary>
		/// This is the info area StockControl
		/// </summary>
		public static string StockControl;

		/// <summary>
		/// This is the info area StockSetOfBooks
		/// </summary>
		public const string StockSetOfBooks = "BB";

		/// <summary>
		/// This is the info area SupportInfo
		/// </summary>
		public const string SupportInfo = "B1";

		/// <summary>
		/// This is the info area Survey
		/// </summary>
		public const string Survey = "U1";

		/// <summary>
		/// This is the info area SurveyResponse
		/// </summary>
		public const string SurveyResponse = "U2";

		/// <summary>
		/// This is the info area SystemEvent
		/// </summary>
		public const string SystemEvent = "03";

		/// <summary>
		/// This is the info area SystemLock
		/// </summary>
		public const string SystemLock = "T4";

		/// <summary>
		/// This is the info area Tasks
		/// </summary>
		public const string Tasks = "A1";

		/// <summary>
		/// This is the info area TasksConfirmation
		/// </summary>
		public const string TasksConfirmation = "A2";

		/// <summary>
		/// This is the info area TelEmail
		/// </summary>
		public const string TelEmail = "TN";

		/// <summary>
		/// This is the info area Tenant
		/// </summary>
		public const string Tenant = "M1";

		/// <summary>
		/// This is the info area Todo
		/// </summary>
		public const string Todo = "TD";

		/// <summary>
		/// This is the info area Topic
		/// </summary>
		public const string Topic = "V2";

		/// <summary>
		/// This is the info area Twist
		/// </summary>
		public const string Twist = "TW";

		/// <summary>
		/// This is the info area Usertracking
		/// </summary>
		public const string Usertracking = "T1";

		/// <summary>
		/// This is the info area Variable
		/// </summary>
		public const string Variable = "Z5";

		/// <summary>
		/// This is the info area VariableValue
		/// </summary>
		public const string VariableValue = "Z6";

		/// <summary>
		/// This is the info area VisitSuggestion
		/// </summary>
		public const string VisitSuggestion = "SV";

		/// <summary>
		/// This is the info area VisitSuggestionAnnotation
		/// </summary>
		public const string VisitSuggestionAnnotation = "SX";

		/// <summary>
		/// This is the info area VisitTimes
		/// </summary>
		public const string VisitTimes = "BZ";

		/// <summary>
		/// This is the info area Voucher
		/// </summary>
		public const string Voucher = "B4";

		/// <summary>
		/// This is the info area VoucherTypeCalc
		/// </summary>
		public static string VoucherTypeCalc;

		/// <summary>
		/// This is the info area Workflow
		/// </summary>
		public const string Workflow = "WF";

		/// <summary>
		/// This is the info area WorkOrder
		/// </summary>
		public const string WorkOrder = "AF";

		/// <summary>
		/// This is the info area KpiDefinition
		/// </summary>
		public const string KpiDefinition = "K1";

		/// <summary>
		/// This is the info area KpiDefinitionCondition
		/// </summary>
		public const string KpiDefinitionCondition = "K2";

		/// <summary>
		/// This is the info area KpiCalculationResult
		/// </summary>
		public const string KpiCalculationResult = "K3";

		/// <summary>
		/// This is the info area FixedCatalog
		/// </summary>
		public const string FixedCatalog = "KX";

		/// <summary>
		/// This is the info area SegmentContacts
		/// </summary>
		public const string SegmentContacts = "EG";

		/// <summary>
		/// This is the info area CatalogLink
		/// </summary>
		public const string CatalogLink = "CL";

		/// <summary>
		/// This is the info area QueryInformation
		/// </summary>
		public const string QueryInformation = "Q5";

		// Plural names the application layer's info-area services use for the areas above.
		public const string ActivityExecutions = ActivityExecution;
		public const string AppointmentParticipants = ContactParticipant;
		public const string Companies = Company;
		public const string CompanyPersons = ContactPerson;
		public const string Contacts = Contact;
		public const string Messages = Message;
		public const string Offers = Offer;
		public const string Orders = Order;
		public const string Persons = Person;
		public const string PhoneEmail = TelEmail;
		public const string Todos = Todo;
		public const string XFields = ExtCompanyKey;
	}
}
