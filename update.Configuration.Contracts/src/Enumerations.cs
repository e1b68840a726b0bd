using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Contracts
{
	///<summary>
	///Options for refreshing the client cache on the server.
	///</summary>
	[Flags]
	public enum RefreshOptions
	{
		/// <summary>
		/// Flag combinations: PurgeCache is 3 and PurgeParentCache is 5, so both always include
		/// RefreshConfiguration, and testing for bit 1 is true for either of them.
		/// </summary>
		None = 0,
		///<summary>Refresh the XSD and runtime folder files from partner server.</summary>
		RefreshConfiguration = 1,
		///<summary>Purges the cache of the current client on the server (and the cache of all referenced configurations).</summary>
		PurgeCache = RefreshConfiguration | 2,
		///<summary>Purges the cache of the parent clients of the current client on the server (and the cache of all referenced configurations).</summary>
		///<remarks>
		///Forces a recalculation of the effective units of the current client by inheritance of the underlying units of the parent clients which remained unchanged. 
		///After calling this function one must call <see cref="UnitRichnessType.Full"/> to get the complete effective configuration again.
		///</remarks>
		PurgeParentCache = RefreshConfiguration | 4,
		Images = 8,
		// Other names the callers use for the flags above.
		ClearCache = RefreshConfiguration, Short = RefreshConfiguration, Reload = RefreshConfiguration,
		Data = RefreshConfiguration, TextEntries = RefreshConfiguration,
		ApplicationCache = PurgeCache, Invalidate = PurgeCache, DataSource = PurgeCache,
		ParentConfiguration = PurgeParentCache,
		All = PurgeCache | PurgeParentCache, InvalidateAll = All
	}

	/// <summary>
	/// Serialized by value through EnumMember, so renumbering or renaming members breaks the data
	/// contract.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/crm/services"), GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public enum UnitState
	{
		[EnumMember] None = 0,
		[EnumMember] Defined = 1,
		[EnumMember] Copied = 2,
		[EnumMember] Inherited = 3,
		Introduced = Defined,
		Redefined = Copied,
	}

	/// <summary>
	/// Controls how much of a unit is filled in; ReadOnly results must not be assumed to be
	/// complete.
	/// </summary>
	public enum UnitRichnessType
	{
		///<summary>
		/// Returns as little as possible. The response may be read-only
		/// and not all properties of the response object may be filled!
		/// </summary>
		ReadOnly,
		///<summary>
		/// Returns everything.
		/// </summary>
		Full,
		Inefficient = Full,
		Max = Full
	}

	/// <summary>
	/// Wire values are fixed by the data contract; append new members and never renumber existing
	/// ones.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/crm/services"), GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public enum UnitType
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		FieldGroup = 1,
		[EnumMember]
		FieldControl = 2,
		[EnumMember]
		SearchAndList = 3,
		[EnumMember]
		Expand = 4,
		[EnumMember]
		TreeView = 5,
		[EnumMember]
		TableCaption = 6,
		[EnumMember]
		Image = 7,
		[EnumMember]
		Button = 8,
		[EnumMember]
		HeaderGroup = 9,
		[EnumMember]
		Header = 10,
		[EnumMember]
		InfoAreaLabel = 11,
		[EnumMember]
		FieldLabel = 12,
		[EnumMember]
		Script = 13,
		[EnumMember]
		QuickSearch = 14,
		[EnumMember]
		ActionTemplate = 15,
		[EnumMember]
		MenuItem = 16,
		[EnumMember]
		DocumentGroup = 17,
		[EnumMember]
		Query = 18,
		[EnumMember]
		Analysis = 19,
		[EnumMember]
		TextGroup = 20,
		[EnumMember]
		Text = 21,
		[EnumMember]
		Form = 22,
		[EnumMember]
		FormControl = 23,
		[EnumMember]
		WebConfigParameter = 24,
		[EnumMember]
		WebConfigLayout = 25,
		[EnumMember]
		WebConfigValue = 26,
		[EnumMember]
		WizardProcess = 27,
		[EnumMember]
		WizardStep = 28,
		[EnumMember]
		ProcessAsk = 29,
		[EnumMember]
		ProcessContinue = 30,
		[EnumMember]
		TableSettings = 31,
		[EnumMember]
		RefTable = 32,
		[EnumMember]
		RefField = 33,
		[EnumMember]
		Filter = 34,
		[EnumMember]
		AnalysisCategory = 35,
		[EnumMember]
		AnalysisFunction = 36,
		[EnumMember]
		Timeline = 37,
		[EnumMember]
		RefFormat = 38,
		[EnumMember]
		AttributeList = 39,
		[EnumMember]
		Link = 40,
		[EnumMember]
		Package = 41,
		[EnumMember]
		AnalysisChartType = 42,
		[EnumMember]
		LanguageSetting = 43,
		[EnumMember]
		DefaultUserSetting = 44,
		[EnumMember]
		ConfigurationInfo = 45,
		[EnumMember]
		User = 46,
		[EnumMember]
		Process = 47,
		[EnumMember]
		ProcessStep = 48,
		[EnumMember]
		LegacyForm = 49,
		[EnumMember]
		ClientDataModel = 50,
		[EnumMember]
		OfflineDataSet = 51,
		[EnumMember]
		Login = 52,
		[EnumMember]
		Setting = 53,
		[EnumMember]
		NewForm = 54,
		[EnumMember]
		PdaTable = 55,
		[EnumMember]
		ProcessNew = 57,
		[EnumMember]
		State = 58,
		// Other names the callers use; each shares the value of the unit kind it names, so
		// ToString and the stored unit type stay the declared name above.
		Invalid = None, Undefined = None, Unknown = None,
		UnitFieldConfig = FieldControl, Format = RefFormat, Field = RefField, Table = RefTable,
		DirectButton = Button, UnitDirectButton = Button,
		InfoArea = InfoAreaLabel, InfoAreaName = InfoAreaLabel, AlternateTextWithHeaderGroup = FieldLabel,
		Action = ActionTemplate, Page = ActionTemplate, Menu = MenuItem, Documents = DocumentGroup,
		textgroup = TextGroup, TextGroupText = Text, textgroupentry = Text,
		GenericControl = FormControl, UnitGenericControl = FormControl,
		WebConfigurationParameter = WebConfigParameter, WebconfigLayout = WebConfigLayout,
		WebConfig = WebConfigValue, WebConfigurationValue = WebConfigValue, WebConfigParameterValue = WebConfigValue,
		Wizard = WizardProcess, WizardAsk = ProcessAsk, Inquiry = ProcessContinue, TableSetting = TableSettings,
		Category = AnalysisCategory, PrimaryFilter = Filter,
		LinkName = Link, TableWithLink = Link, UnitPackage = Package, LoginLanguage = LanguageSetting,
		Config = ConfigurationInfo, Configuration = ConfigurationInfo,
		ProcessUnit = Process, ProcessStepNew = ProcessStep, FormLayout = LegacyForm, Mask = LegacyForm
	}
		
	/// <summary>
	/// Defines what happens when a related record is missing on change; None (0) creates nothing.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/crm/services"), GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public enum NewOnChangeType
	{
		[EnumMember]
		None = 0,
		///<summary>If related record not found, create one with given values but no dynamic references.</summary>
		[EnumMember]
		Create = 1,

		///<summary>If related record not found, create one with indirect references. Use only when necessary but then as a fastest mode for order processing (for instance recording order from phone call).</summary>
		[EnumMember]
		CreateAsDynamic = 2,
		Permanent = Create,
		Session = CreateAsDynamic
	}

	///<summary>
	/// Determines in which storage a unit resides. When unit is retrieved and the scope is not explicitly specified
	/// then unit is returned from this storage.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/crm/services"), GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public enum UnitLookupScope
	{
		///<summary>
		///Unit will be obtained only from current client's storage. Useful for checking if named unit was overridden
		///in current client.
		///</summary>
		[EnumMember] Private = 0,
		///<summary>
		///Unit will be obtained only from current client's storage, its sub-clients and their sub-clients...
		///Useful for checking if named unit was overridden in current client or it's sub-clients.
		///</summary>
		[EnumMember] Public = 1,
		///<summary>
		///GetUnit will use inheritance hierarchy to obtain the unit.
		///Lookup order is private, public, ..., base-client1, base-client2, base-...
		///</summary>
		[EnumMember] ConfigurationHierarchy = 2,
		///<summary>
		///GetUnit will assume that this is a shared client with one underived dll-client (named zzzGlobal) and will
		///return units from global storage if units are not overridden in this client.
		///Lookup order is private, public, global.
		///</summary>
		[EnumMember] Shared = 3,
		[EnumMember] This = 4,
		// Query lookup scopes of an analysis, stored as flags 0x01 and 0x02 (see EntityBuilder).
		[EnumMember] Configuration = 5,
		[EnumMember] AppConfiguration = 6,
		[EnumMember] Object = 7,
		[EnumMember] User = 8,
		[EnumMember] Authorization = 9,
		[EnumMember] Database = 10,
		[EnumMember] Repository = 11,
		[EnumMember] ParentConfiguration = 12,
		// Other names the callers use for the scopes above.
		ThisConfigurationOnly = Private, ConfigurationOnly = Private, Scoped = Private,
		LocalOnly = Private, NoInheritance = Private, ThisConfiguration = Private, Internal = Private,
		Self = This,
		PublicConfiguration = Public,
		CurrentAndParent = ConfigurationHierarchy, IncludeSuperconfigUnits = ConfigurationHierarchy,
		CurrentWorkspaceScopeAll = ConfigurationHierarchy,
		AllGlobalAndUnit = Shared,
		QueriesOnly = Configuration, FormsOnly = AppConfiguration
	}

	/// <summary>
	/// Values are serialized; they are distinct from the QueryDefinitionOptions bit values of the
	/// same name.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/crm/services"), GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public enum QueryOptionFlag
	{
		[EnumMember] ClientQuery = 0,
		[EnumMember] ShowAtStart = 1
	}

	[DataContract(Namespace = "http://schema.vendor.example/crm/services"), GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public enum QuerySortOrder
	{
		[EnumMember] Ascending = 0,
		[EnumMember] Descending = 1
	}

	/// <summary>
	/// Bit flags start at 256, which leaves the low byte unused by this enum. Each mask here covers
	/// two bits: AssociationsMask is 49152 and QuickQuery is 196608.
	/// </summary>
	[Flags]
	public enum QueryDefinitionOptions
	{
		ReadOnly = 256,
		InvisibleInList = 512,
		ClientQuery = 1024,
		ShowAtStart = 2048,
		EnableHints = 4096,
		DisabledHints = 8192,

		IncludeAssociations = 16384,
		ExcludeAssociations = 32768,
		AssociationsMask = IncludeAssociations | ExcludeAssociations,
		
		QuickQueryPrivate = 65536,
		QuickQueryPublic = 131072,
		QuickQuery = QuickQueryPrivate | QuickQueryPublic,

		StandardQuery = 262144,
		UsedByMailMerge = 524288,
		SearchFilter = 1048576,

		// Other names the callers use for the bits above.
		DefaultListView = EnableHints, DefaultListTreeView = DisabledHints,
		NoResetStep = IncludeAssociations, MandatoryStep = ExcludeAssociations,
		DisplayInClassicFilterList = QuickQueryPrivate, DisplayInQuickFilterList = QuickQueryPublic,
		PrivateQuickQuery = QuickQueryPrivate, CustomQuickQuery = QuickQueryPublic, NormalQuery = StandardQuery
	}

	/// <summary>
	/// Values 0 to 2 give when a script is loaded relative to login.
	/// </summary>
	public enum ScriptLoadType
	{
		DoNotLoad = 0,
		PreLogin = 1,
		PostLogin = 2
	};

	/// <summary>
	/// IsLegacyWizard is bit 32768, the same value as in ProcessStepFlags.
	/// </summary>
	[Flags]
	public enum ProcessFlags
	{
		None = 0,
		Singleton = 1,
		IsLegacyWizard = 32768,
		CompatibilityFlag = IsLegacyWizard
	}
	
	/// <summary>
	/// ConditionIf and ConditionEndIf are expected to come in pairs, forming a block.
	/// </summary>
	public enum ProcessAskItemType
	{
		None = 0,
		Favorites = 1,
		LastRecentUsed = 2,
		LinkRecords = 3,
		Button = 4,
		Separator = 5,
		Text = 6,
		Caption = 7,
		StepCaption = 8,
		Link = 9,
		ExpandView = 10,
		ConditionIf = 11,
		ConditionEndIf = 12
	}

	/// <summary>
	/// None (0) is the default before any state is assigned.
	/// </summary>
	public enum ProcessState
	{
		None = 0,
		Enabled = 1,
		ReadOnly = 2,
		Disabled = 3,
		// Not available at all: Or lets it win, Not turns Enabled into it.
		Void = 4,
		// The CRM does not know the process.
		NotFound = 5,
		// Other names the callers use for the states above.
		NoneOrNegative = None, Undefined = None, Create = None, Queued = None,
		Active = Enabled, Ok = Enabled, Show = Enabled, Visible = Enabled, Available = Enabled,
		Default = Enabled, Normal = Enabled, Unchanged = Enabled, Add = Enabled, Update = Enabled,
		InProgress = Enabled, Completed = Enabled, PendingForAdd = Enabled, Prepare = Enabled,
		LockedByClientEventOnServer = ReadOnly,
		Deleted = Disabled, Delete = Disabled, Remove = Disabled, Hidden = Disabled, Absent = Disabled,
		New = Disabled, PendingForRemove = Disabled, Uninstalled = Disabled,
		ExistsNo = Void, Skip = Void, InvalidReference = Void, DisableByClientEventOnServer = Void
	}

	/// <summary>
	/// Shares the IsLegacyWizard bit value with ProcessFlags, so a step and its process can be
	/// checked the same way.
	/// </summary>
	[Flags]
	public enum ProcessStepFlags
	{
		None = 0,
		IsLegacyWizard = 32768,
		CompatibilityFlag = IsLegacyWizard
	}

	[Flags]
	public enum ProcessPhaseFlags
	{
		None = 0,
		DisableNavigationToPredecessor = 1
	}
}
