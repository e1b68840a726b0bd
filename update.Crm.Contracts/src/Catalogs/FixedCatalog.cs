using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Contracts.Catalogs
{
	// 
	//    *** Note for developers ***
	// 
	//	  Changing these values, deleting or adding new enum values or 
	//    changing the degree of extensibility applied to the 
	//    FixedCatalogAttribute may, have negative impact to application!
	// 
	// If in doubt please check with relevant decision maker before 
	// making any changes!
	// 

	/// <summary>
	/// <para>
	/// Provides a collection of all fixed catalogs.
	/// </para>
	/// <para>
	/// Fixed catalogs are catalogs shared by all different backend formats (PG/MS/SQLite)
	/// and are used from the backend as well as the frontend.
	/// </para>
	/// <para>
	/// Please note, that this type only provides a registry of all fixed catalogs.
	/// The implementation of those catalogs or utilities on top of them is provided
	/// through the <see cref="ICatalog"/> and <see cref="ICatalogValue"/> types.
	/// </para>
	/// </summary>
	public enum FixedCatalog
	{
		/// <summary>
		/// Null value if this catalog is unassigned.
		/// </summary>
		None = 0,

		/// <summary>
		/// <para>
		/// catalog for <see cref="DurationUnit"/>
		/// </para>
		/// </summary>
		DurationUnitDate = 1,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Weekday"/>
		/// </para>
		/// </summary>
		WeekdaysShort = 2,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Acquisition"/>
		/// </para>
		/// </summary>
		Acquisition = 3,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ContactType"/>
		/// </para>
		/// </summary>
		ContactType = 4,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ContactState"/>
		/// </para>
		/// </summary>
		ContactState = 5,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Result"/>
		/// </para>
		/// </summary>
		Result = 6,

		/// <summary>
		/// <para>
		/// catalog for <see cref="DurationUnit"/>
		/// </para>
		/// </summary>
		DurationUnit = 7,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Month"/>
		/// </para>
		/// </summary>
		Months = 8,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Importance"/>
		/// </para>
		/// </summary>
		Importance = 9,

		/// <summary>
		/// <para>
		/// catalog for <see cref="CommunicationMode"/>
		/// </para>
		/// </summary>
		CommunicationMode = 30,

		/// <summary>
		/// <para>
		/// catalog for <see cref="CommunicationState"/>
		/// </para>
		/// </summary>
		CommunicationState = 31,

		/// <summary>
		/// <para>
		/// catalog for <see cref="CommunicationProtocol"/>
		/// </para>
		/// </summary>
		CommunicationProtocol = 32,

		/// <summary>
		/// <para>
		/// catalog for <see cref="TaskState"/>
		/// </para>
		/// </summary>
		TaskState = 33,

		/// <summary>
		/// <para>
		/// catalog for <see cref="AbsenceReason"/>
		/// </para>
		/// </summary>
		AbsenceReason = 35,

		/// <summary>
		/// <para>
		/// catalog for <see cref="FormatType"/>
		/// </para>
		/// </summary>
		FormatType = 36,

		/// <summary>
		/// <para>
		/// catalog for <see cref="DocumentType"/>
		/// </para>
		/// </summary>
		DocumentType = 37,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Gender"/>
		/// </para>
		/// </summary>
		Gender = 38,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Language"/>
		/// </para>
		/// </summary>
		Language = 39,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ExecutionState"/>
		/// </para>
		/// </summary>
		ExecutionState = 40,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ExecutionType"/>
		/// </para>
		/// </summary>
		ExecutionType = 41,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Module"/>
		/// </para>
		/// </summary>
		Module = 42,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ProcessTrackingExecutionState"/>
		/// </para>
		/// </summary>
		ProcessTrackingExecutionState = 43,

		/// <summary>
		/// <para>
		/// catalog for <see cref="CampaignState"/>
		/// </para>
		/// </summary>
		CampaignState = 44,

		/// <summary>
		/// <para>
		/// catalog for <see cref="RepUserType"/>
		/// </para>
		/// </summary>
		RepUserType = 45,

		/// <summary>
		/// <para>
		/// catalog for <see cref="BusinessProcess.ProcessType"/>
		/// </para>
		/// </summary>
		Process = 46,

		/// <summary>
		/// <para>
		/// catalog for <see cref="BusinessProcess.ConnectionType"/>
		/// </para>
		/// </summary>
		ConnectionType = 47,

		/// <summary>
		/// <para>
		/// catalog for <see cref="DurationUnit"/>
		/// </para>
		/// </summary>
		DurationUnitTimeAndDate = 48,

		/// <summary>
		/// <para>
		/// catalog for <see cref="BusinessProcess.ActivityType"/>
		/// </para>
		/// </summary>
		ActivityExecutionType = 49,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SapSynchronizationType"/>
		/// </para>
		/// </summary>
		SapSynchronizationType = 50,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SapSynchronizationState"/>
		/// </para>
		/// </summary>
		SapSynchronizationState = 51,

		/// <summary>
		/// <para>
		/// catalog for <see cref="TodoType"/>
		/// </para>
		/// </summary>
		TodoType = 52,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ParticipationType"/>
		/// </para>
		/// </summary>
		ParticipationType = 53,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ParticipationState"/>
		/// </para>
		/// </summary>
		ParticipationState = 54,

		/// <summary>
		/// <para>
		/// catalog for <see cref="TodoState"/>
		/// </para>
		/// </summary>
		TodoState = 55,

		/// <summary>
		/// <para>
		/// catalog for <see cref="MessageType"/>
		/// </para>
		/// </summary>
		MessageType = 56,

		/// <summary>
		/// <para>
		/// catalog for <see cref="RecurrencePosition"/>
		/// </para>
		/// </summary>
		RecurrencePosition = 57,

		/// <summary>
		/// <para>
		/// catalog for <see cref="TaskType"/>
		/// </para>
		/// </summary>
		TaskType = 58,

		/// <summary>
		/// <para>
		/// catalog for <see cref="PreferredCommunicationChannel"/>
		/// </para>
		/// </summary>
		PreferredCommunicationChannel = 59,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SelectionBase"/>
		/// </para>
		/// </summary>
		SelectionBase = 60,

		/// <summary>
		/// <para>
		/// catalog for <see cref="QueryResultSnapshotType"/>
		/// </para>
		/// </summary>
		QueryResultSnapshotType = 61,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ConfigurationValueType"/>
		/// </para>
		/// </summary>
		ConfigurationValueType = 62,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SendFormat"/>
		/// </para>
		/// </summary>
		SendFormat = 63,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Reaktion"/>
		/// </para>
		/// </summary>
		PhoneResponse = 64,

		/// <summary>
		/// <para>
		/// catalog for <see cref="RecurrenceInterval"/>
		/// </para>
		/// </summary>
		RecurrenceInterval = 65,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Weekday"/>
		/// </para>
		/// </summary>
		Weekdays = 66,

		/// <summary>
		/// <para>
		/// catalog for <see cref="TicketState"/>
		/// </para>
		/// </summary>
		TicketState = 67,

		/// <summary>
		/// <para>
		/// catalog for <see cref="TicketPriority"/>
		/// </para>
		/// </summary>
		TicketPriority = 68,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SystemLockType"/>
		/// </para>
		/// </summary>
		SystemLockType = 69,

		/// <summary>
		/// <para>
		/// catalog for <see cref="LoginRoleCategory"/>
		/// </para>
		/// </summary>
		LoginRoleCategory = 70,

		/// <summary>
		/// <para>
		/// catalog for <see cref="EventParticipantStatus"/>
		/// </para>
		/// </summary>
		EventParticipantStatus = 72,

		/// <summary>
		/// <para>
		/// catalog for <see cref="RoomType"/>
		/// </para>
		/// </summary>
		RoomType = 73,

		/// <summary>
		/// <para>
		/// catalog for <see cref="EventRegistration"/>
		/// </para>
		/// </summary>
		EventRegistration = 74,

		/// <summary>
		/// <para>
		/// catalog for <see cref="EventParticipation"/>
		/// </para>
		/// </summary>
		EventParticipation = 75,

		/// <summary>
		/// <para>
		/// catalog for <see cref="VariableType"/>
		/// </para>
		/// </summary>
		VariableType = 78,

		/// <summary>
		/// <para>
		/// catalog for <see cref="DataSourceType"/>
		/// </para>
		/// </summary>
		ChartElementDataSourceType = 79,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ChartElementType"/>
		/// </para>
		/// </summary>
		ChartElementType = 80,

		/// <summary>
		/// <para>
		/// catalog for <see cref="NewProcess"/>
		/// </para>
		/// </summary>
		ChartElementNewProcess = 90,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SalesPlanningAggregationType"/>
		/// </para>
		/// </summary>
		SalesPlanningAggregationType = 91,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ContactTimesType"/>
		/// </para>
		/// </summary>
		ContactTimesType = 92,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SurveyType"/>
		/// </para>
		/// </summary>
		SurveyType = 93,

		/// <summary>
		/// <para>
		/// catalog for <see cref="PortfolioAxis"/>
		/// </para>
		/// </summary>
		PortfolioAxis = 94,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Calendar"/>
		/// </para>
		/// </summary>
		Calendar = 95,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ActivityShowAs"/>
		/// </para>
		/// </summary>
		ActivityShowAs = 96,

		/// <summary>
		/// <para>
		/// catalog for <see cref="GeoCoordPrecision"/>
		/// </para>
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Coord", Justification = "The enum value is named after the field name!")]
		GeoCoordPrecision = 97,

		/// <summary>
		/// <para>
		/// catalog for <see cref="LoginRoleModule"/>
		/// </para>
		/// </summary>
		LoginRoleModule = 98,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SocialStage"/>
		/// </para>
		/// </summary>
		SocialStage = 99,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SocialMessageType"/>
		/// </para>
		/// </summary>
		SocialMessageType = 100,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ReadStatus"/>
		/// </para>
		/// </summary>
		ReadStatus = 101,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Sentiment"/>
		/// </para>
		/// </summary>
		Sentiment = 102,

		/// <summary>
		/// <para>
		/// catalog for <see cref="Relevance"/>
		/// </para>
		/// </summary>
		Relevance = 103,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ContentType"/>
		/// </para>
		/// </summary>
		ContentType = 104,

		/// <summary>
		/// <para>
		/// catalog for <see cref="OptInStatus"/>
		/// </para>
		/// </summary>
		OptInStatus = 105,

		/// <summary>
		/// <para>
		/// catalog for <see cref="IdeaStage"/>
		/// </para>
		/// </summary>
		IdeaStage = 106,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SocialCommunicationLayer"/>
		/// </para>
		/// </summary>
		SocialCommunicationLayer = 107,

		/// <summary>
		/// <para>
		/// catalog for <see cref="SocialActivityType"/>
		/// </para>
		/// </summary>
		SocialActivityType = 108,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ItemMasterHierarchyType"/>
		/// </para>
		/// </summary>
		ItemMasterHierarchyType = 109,
		/// <summary>
		/// <para>
		/// catalog for <see cref="StationType"/>
		/// </para>
		/// </summary>
		StationType = 110,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ImportOperation"/>
		/// </para>
		/// </summary>
		ImportOperation = 111,

		/// <summary>
		/// <para>
		/// catalog for <see cref="ReasonForExclusionHuman"/>
		/// </para>
		/// </summary>
		ReasonForExclusionHuman = 112,
		/// <summary>
		/// <para>
		/// catalog for <see cref="ReasonForExclusionPerson"/>
		/// </para>
		/// </summary>
		ReasonForExclusionPerson = 113,
		/// <summary>
		/// <para>
		/// catalog for <see cref="ReasonForExclusionCompany"/>
		/// </para>
		/// </summary>
		ReasonForExclusionCompany = 114,

		/// <summary>
		/// <para>
		/// catalog for <see cref="AnnotationType"/>
		/// </para>
		/// </summary>
		AnnotationType = 115,
		PartType = 116,
		PartState = 117,
		MB_CATALOG_REQIMAGE = 118,
		MB_CATALOG_ACPTIMAGE = 119,
	}
}
