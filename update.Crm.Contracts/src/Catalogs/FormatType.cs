using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported metadata formats which
	/// are use as top level (document) element.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.FormatType)]
	public enum FormatType
	{
		/// <summary>
		/// Illegal format type that is mostly used as an invalid, initial or sentinal value.
		/// </summary>
		Illegal = -1,
		/// <summary>
		/// None format type.
		/// </summary>
		None = 0, 

		/// <summary>
		/// Condition definition format.
		/// </summary>
		Condition = 1, 

		/// <summary>
		/// List definition format
		/// </summary>
		List = 2, 

		/// <summary>
		/// Mask2 definition format
		/// </summary>
		Mask2 = 3, 

		/// <summary>
		/// Selection definition format.
		/// </summary>
		Selection = 4, 

		/// <summary>
		/// Label definition format.
		/// </summary>
		Label = 5, 

		/// <summary>
		/// MailMerge relate format.
		/// </summary>
		MailMerge = 7,

		/// <summary>
		/// Activity interaction format.
		/// </summary>
		Activity = 8, 

		/// <summary>
		/// Internal right format.
		/// </summary>
		Right = 9, 

		/// <summary>
		/// Transformation format.
		/// </summary>
		Transformation = 10,

		/// <summary>
		/// Import/Export format.
		/// </summary>
		ImportExport = 11, 

		/// <summary>
		/// Printlist format.
		/// </summary>
		PrintList = 12, 

		/// <summary>
		/// Communication format.
		/// </summary>
		Communication = 13,

		/// <summary>
		/// Analysis scaling format.
		/// </summary>
		AnalysisScaling = 15, 

		/// <summary>
		/// Analysis format.
		/// </summary>
		Analysis = 16, 

		/// <summary>
		/// File depencency format.
		/// </summary>
		FileDependency = 17, 

		/// <summary>
		/// Mask definition format.
		/// </summary>
		Mask = 18, 

		/// <summary>
		/// Default values format.
		/// </summary>
		DefaultValues = 19,

		/// <summary>
		/// Trigger invocation format.
		/// </summary>
		Trigger = 22, 

		/// <summary>
		/// AutoSelection format.
		/// </summary>
		AutoSelection = 23, 

		/// <summary>
		/// Projection selection format.
		/// </summary>
		ProjectSelection = 24,

		/// <summary>
		/// Project autoselection format.
		/// </summary>
		ProjectAutoSelection = 25,

		/// <summary>
		/// Custom analysis format.
		/// </summary>
		CustomAnalysis = 27,

		/// <summary>
		/// Workflow format.
		/// </summary>
		Workflow = 28, 

		/// <summary>
		/// Desktop format.
		/// </summary>
		Desktop = 29, 

		/// <summary>
		/// Dashboard format.
		/// </summary>
		Dashboard = 30, 

		/// <summary>
		/// Inventory format.
		/// </summary>
		Inventory = 31,

		/// <summary>
		/// Query format.
		/// </summary>
		Query = 32, 

		/// <summary>
		/// Tanant right definition format.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mnd", Justification = "Name must match name of xml element.")]
		TenantRight = 33, 

		/// <summary>
		/// Read engine format.
		/// </summary>
		ReadEngine = 34, 

		/// <summary>
		/// User interface format.
		/// </summary>
		UserInterface = 35,

		/// <summary>
		/// Default values for info areas format.
		/// </summary>
		DefaultValuesForInfoAreas = 36, 

		/// <summary>
		/// Field selection format.
		/// </summary>
		FieldSelection = 37,

		/// <summary>
		/// Info area format.
		/// </summary>
		InfoArea = 38,

		/// <summary>
		/// Calendar view format.
		/// </summary>
		CalendarView = 39,

		/// <summary>
		/// User specific user interface setting format.
		/// </summary>
		[SuppressMessage("update.FxCop.NamingRules", "NC1010:ConstantsNaming", Justification = "Name must match name of xml element.")]
		UIUserSettings = 40,

		/// <summary>
		/// Porfolio format.
		/// </summary>
		Portfolio = 41, 

		/// <summary>
		/// Data model format.
		/// </summary>
		DataModel = 42, 

		/// <summary>
		/// Start page format.
		/// </summary>
		StartPage = 43, 

		/// <summary>
		/// XML report format.
		/// </summary>
		XmlReport = 44,

		/// <summary>
		/// New analysis format.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Name must match name of xml element.")]
		AnalysisNew = 45, 

		/// <summary>
		/// Mask layout format.
		/// </summary>
		MaskLayout = 46, 

		/// <summary>
		/// Timeline format.
		/// </summary>
		Timeline = 47, 

		/// <summary>
		/// Phone profile format.
		/// </summary>
		PhoneProfile = 48, 

		/// <summary>
		/// Phone condition format.
		/// </summary>
		PhoneCondition = 49, 

		/// <summary>
		/// Phone task format.
		/// </summary>
		PhoneTask = 50, 

		/// <summary>
		/// Phone workflow format.
		/// </summary>
		PhoneWorkflow = 51, 

		/// <summary>
		/// Template format.
		/// </summary>
		Template = 52, 

		/// <summary>
		/// Generic process format.
		/// </summary>
		GenericProcess = 53,

		/// <summary>
		/// Data model design format.
		/// </summary>
		DataModelDesign = 54, 

		/// <summary>
		/// Data model archive format.
		/// </summary>
		DataModelArchive = 55,

		/// <summary>
		/// New analysis scaling format.
		/// </summary>
		AnalysisNewScaling = 56, 

		/// <summary>
		/// Phone functions format.
		/// </summary>
		PhoneFunctions = 57, 

		/// <summary>
		/// Dispatching dashboard format.
		/// </summary>
		DispatchingDashboard = 58, 

		/// <summary>
		/// Rep sets format.
		/// </summary>
		RepSets = 59, 

		/// <summary>
		/// Phone controls format.
		/// </summary>
		PhoneControls = 60, 

		/// <summary>
		/// System process config format.
		/// </summary>
		SystemProcessConfig = 61, 

		/// <summary>
		/// Process config format.
		/// </summary>
		ProcessConfig = 62,

		/// <summary>
		/// Diagram format.
		/// </summary>
		Diagram = 63,

		/// <summary>
		/// Migration format.
		/// </summary>
		Migration = 64,

		/// <summary>
		/// General settings format.
		/// </summary>
		GeneralSettings = 0xff,
		Unknown = None,
		Input = 256,
		Mailing = 257,
		PlanFormat = 258,
		RepsetColumns = 259,
	}
}
