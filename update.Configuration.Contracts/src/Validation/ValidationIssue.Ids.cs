namespace update.Configuration.Contracts.Validation
{
	/* IMPORTANT NOTE:
	 * Use the IssueId attribute to define Ids for a new validation issue.
	 * The IssueIdGenerator will generated all Ids called in this file with the
	 * associated assignment on code generation.
	 * DO NOT manually touch anything between the START ISSUE IDS and END ISSUE IDS comments!
	 */

	/* START ISSUE IDS */
	/* Manual entries */

	/// <summary>
	/// All Ids defined in this class.
	/// </summary>
	public static class ValidationIssueIds
	{
		/* Automatically generated entries */

		///<summary>
		/// M0001 Name of the validation issue (usually similar to it's class name)
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfJScriptCall = "M0001";

		///<summary>
		/// M0002 Use of attrCaptionLocal caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfJScriptCallLocal = "M0002";

		///<summary>
		/// M0003 Use of Object caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfJScriptCallObject = "M0003";

		///<summary>
		/// M0004 Use of fireEvent caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfFireEvent = "M0004";

		///<summary>
		/// M0005 Action Using Legacy Serial Entry
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string ActionUsingLegacySerialEntry = "M0005";

		///<summary>
		/// M0006 Action Template With Legacy Folder
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string ActionTemplateWithLegacyFolder = "M0006";

		///<summary>
		/// M0007 Action Using Legacy Timeline
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string ActionUsingLegacyTimeline = "M0007";

		///<summary>
		/// M0008 Use of TIMELINECHECK caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfTimelineCheck = "M0008";

		///<summary>
		/// M0009 Use of Styles caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfStyles = "M0009";

		///<summary>
		/// M0010 Use of deprecated nav element in text
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string DeprecatedPlaceholderInText = "M0010";

		///<summary>
		/// M0020 Use of start pages caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfStartPages = "M0020";

		///<summary>
		/// M0021 Use of quick search caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfQuickSearch = "M0021";

		///<summary>
		/// M0022 Use of scripts
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfScripts = "M0022";

		///<summary>
		/// M0023 Use of wizard continue
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string UseOfWizardContinue = "M0023";

		///<summary>
		/// M0024 Unsupported Chart Renderer
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string UnsupportedChartRenderer = "M0024";

		///<summary>
		/// M0025 Use of Forms
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string UseOfLegacyForms = "M0025";

		///<summary>
		/// M0026 Use of Generic Control Definitions
		/// <br/>Required dorteLor version: 9.9.11
		///</summary>
		public const string UseOfGenericControls = "M0026";

		///<summary>
		/// M0027 Missing web configuration parameter
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string MissingWebConfigParameter = "M0027";

		///<summary>
		/// M0028 Invalid Style
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string InvalidStyle = "M0028";

		///<summary>
		/// M0029 Use of deprecated nav element in image template
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string DeprecatedPlaceholderInImageTemplate = "M0029";

		///<summary>
		/// M0030 Use of deprecated hook functions
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string DeprecatedHookFunction = "M0030";

		///<summary>
		/// M0031 Use of deprecated render hook functions
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string DeprecatedRenderHookFunction = "M0031";

		///<summary>
		/// M0032 Use of deprecated selectors
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string DeprecatedSelector = "M0032";

		///<summary>
		/// M0033 Use of deprecated delete link
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string DeprecatedDeleteLink = "M0033";

		///<summary>
		/// M0034 Unsupported Extended Option
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string UnsupportedExtendedOption = "M0034";

		///<summary>
		/// M0035 Use of itemAttribute in text
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfItemAttributes = "M0035";

		///<summary>
		/// M0036 Use of JScript in process step
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfJScriptInWizardStep = "M0036";

		///<summary>
		/// M0037 Use of steps in legacy wizard
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string UseOfWizardStep = "M0037";

		///<summary>
		/// M0038 Wizard Having Steps With Issues
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string WizardHavingStepsWithIssues = "M0038";

		///<summary>
		/// M0039 Use of wizard caption
		/// <br/>Required dorteLor version: 7.x
		///</summary>
		public const string UseOfWizard = "M0039";

		///<summary>
		/// M0040 Use of Document Groups
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string UseOfDocumentGroups = "M0040";

		///<summary>
		/// M0042 Action Using Template With Legacy Folder
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string ActionUsingTemplateWithLegacyFolder = "M0042";

		///<summary>
		/// M0043 Use of deprecated widgets
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string DeprecatedWidget = "M0043";

		///<summary>
		/// M0044 Export Button Without Action
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string ExportButtonWithoutAction = "M0044";

		///<summary>
		/// M0045 Report Should Use Function GENERAL CREATE_REPORTS
		/// <br/>Required dorteLor version: 9.x
		///</summary>
		public const string ReportButtonWithWrongAction = "M0045";

		///<summary>
		/// C0001 Missing action template
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingActionTemplate = "C0001";

		///<summary>
		/// C0002 MissingQueryStateAction
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingQueryStateAction = "C0002";

		///<summary>
		/// C0003 Deprecated Action Template
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string DeprecatedActionTemplate = "C0003";

		///<summary>
		/// C0004 EmptyTimelineCriteria
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string EmptyTimelineCriteria = "C0004";

		///<summary>
		/// C0005 UnsupportedImageType
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string UnsupportedImageType = "C0005";

		///<summary>
		/// C0006 MissingInitialWizardStep
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingInitialWizardStep = "C0006";

		///<summary>
		/// C0007 Action Template Without Target
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string ActionTemplateWithoutTarget = "C0007";

		///<summary>
		/// C0008 Missing Table Caption
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingTableCaption = "C0008";

		///<summary>
		/// C0009 Missing Context Menu
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingContextMenu = "C0009";

		///<summary>
		/// C0010 Missing Search And List
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingSearchAndList = "C0010";

		///<summary>
		/// C0011 Missing Expand
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingExpand = "C0011";

		///<summary>
		/// C0012 Missing Form
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingForm = "C0012";

		///<summary>
		/// C0013 Missing Filter
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingFilter = "C0013";

		///<summary>
		/// C0014 Missing Button
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingButton = "C0014";

		///<summary>
		/// C0015 Missing Context Menu Action
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingContextMenuAction = "C0015";

		///<summary>
		/// C0016 Missing Header Group
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingHeaderGroup = "C0016";

		///<summary>
		/// C0017 Missing Field Group
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingFieldGroup = "C0017";

		///<summary>
		/// C0018 MissingImage
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingImage = "C0018";

		///<summary>
		/// C0019 Missing Menu Item
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string MissingMenuItem = "C0019";

		///<summary>
		/// C0020 Duplicate Text Group
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string DuplicateTextGroup = "C0020";

		///<summary>
		/// C0021 Path Instead Of Json
		/// <br/>Required dorteLor version: any
		///</summary>
		public const string PathInsteadOfJson = "C0021";
	}

	/* END ISSUE IDS */
}
