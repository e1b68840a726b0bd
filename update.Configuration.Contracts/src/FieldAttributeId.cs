using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// These are plain IDs, not bits, so never combine them; gaps such as 8, 15 and 17 stay unused.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "No, this enumeration contains no flags!")]
	public enum FieldAttributeId
	{
        None = 0,
        // ReadOnlyFlag
        ReadOnly = 1,
		// BoldFlag
		Bold = 2,
		// ItalicFlag
		Italic = 3,
		// UnderlineFlag
		Underline = 4,
		// LinkTextFlag
		Hyperlink = 5,
		// LinkEMailFlag
		Mail = 6,
        /// <summary>
        /// Zero-based IDs are stored, so a retired number must not be given to a new member.
        /// </summary>
        DoNotSave = 7,
        // CurrentUserFlag
        CurrentUser = 9,
        Hide = 10,
		Color = 11,
		Password = 12,
		Must = 13,
		TwoColumns = 14,
		CheckPercent = 16,
		NoText = 18,
		EmptyLine = 19,
		OneColumn = 20,
		// HookFlag
		Hook = 21,
		Combo = 23,
		NoCombo = 24,
		Multiline = 25,
		NoMultiline = 26,
		/// <summary>
		/// The Text* entries style the text separately from the field-level Bold, Italic, Underline
		/// and Color.
		/// </summary>
		TextBold = 28, // DrawBoldFlag
		TextItalic = 29, // DrawItalicFlag
		TextUnderline = 30, // DrawUnderlineFlag
		TextColor = 31, // DrawColorFlag
		SelectFunction = 32, // Custom Search Function!
		Phone = 33, // CallFlag
		/// <summary>
		/// Small and large image IDs differ only in icon size, 16x16 against 32x32.
		/// </summary>
		ImageSmall = 34, // DrawImageFlag with CRM47! - Do not remove! (16x16 icon)
		ImageLarge = 35, // DrawImageFlag with CRM47! - Do not remove! (32x32 icon)
		/// <summary>
		/// RightAligned and TextNotRightAligned are separate IDs, and both are needed for
		/// alignment.
		/// </summary>
		RightAligned = 36, // Do not remove!
		TextNotRightAligned = 37, // DrawRightAlignedFlag
		FileName = 39,

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Colspan")]
		Colspan = 40,
		/// <summary>
		/// Larger gaps follow, from 44 to 47 and from 53 to 60; later members keep their explicit
		/// numbers.
		/// </summary>
		ItemAttributes = 44,
		CssClass = 47,
		TextCssClass = 48,
		/// <summary>
		/// Link document to a different field than the one specified on
		/// DMS tab (requires DocumentLink as field option);
		/// Only works for document fields matched up via the GDPdU tab (AOSigT attribute etc.
		///  In order for this to work, DocumentLink needs to be specified in the extended options
		///  attribute.
		/// </summary>
		DocumentLink = 49,
		HideCatalogButton = 50,
		AutoWildcardSearch = 51,
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "PlaceHolder")]
		PlaceHolder = 52,
		Image = 53,
		ExtendedOptions = 60,
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "HotKey")]
		HotKey = 61,
		RenderHook = 62,
		AddRepSignature = 63,
		ApplyLastValue = 64,
		RepFilter = 65,
		DeleteLink = 66,
		Control = 68,
		TriState = 69,
		MaskConfiguration = 70,
		CutText = 71,
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Dont")]
		DontSaveOffline = 72,
		/// <summary>
		/// 80 starts a new block after 72; nothing lies between them.
		/// </summary>
		ZoomLevels = 80,
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rowspan")]
		Rowspan = 81,
		EnhancedSearchField = 82,
		// Only for W25 and Update 49 search panels!
		HideIfPredecessorEmpty = 83,
		HideIfSuccessorEmpty = 84,
		HiddenInMobile = 85,
		BurnImageFieldBuiltinKey = 86,
		Combined = 87,
		Detail = 88,
		ExpandSuppressAutoConfig = 89,
		Headline = 90,
		ImageTemplateForCaption = 91,
		Label = 92,
		Link = 93,
		List = 94,
		Nav = 95,
		SeparatorText = 96,
		Text = 97,
		VirtualParticipants = 98,
		WebRecordSelector = 99,
		// Other names the callers use for the attributes above.
		BoldLabel = TextBold, ItalicLabel = TextItalic, ColorLabel = TextColor,
		Mandatory = Must, ColSpan = Colspan, NoLabel = NoText, HideCaption = NoText,
		LinesInProperty = Multiline, Disable = Hide, DisableControl = Hide, ExternalHyperlink = Hyperlink,
		ControlExtendedOptions = ExtendedOptions, WebRenderHook = RenderHook, WebHooks = Hook,
		ItemAttribute = ItemAttributes, SelectorBackAssign = SelectFunction, SelectorDelAssign = DeleteLink,
		WidgetOptions = Control, ImageTemplateForContent = Image,
	}
}
