namespace update.Mobile.Models
{
	/// <summary>
	/// UIHint names of the fields: the names of the Editor/DisplayTemplates views.
	/// </summary>
	public static class FieldTemplateNames
	{
		public const string TextField = "Text";
		public const string TelephoneField = "Telephone";
		public const string HiddenField = "Hidden";
		public const string BooleanField = "Boolean";
		public const string CatalogField = "Catalog";
		public const string DateField = "Date";
		public const string TimeField = "Time";
		public const string ParticipantsField = "Participants";
	}

	/// <summary>
	/// Client actions of the mobile client, with their argument names and values.
	/// </summary>
	public static class UrlActions
	{
		public const string OpenUrl = "action://openurl";
	}

	public static class UrlActionArgumentNames
	{
		public const string Url = "url";
		public const string Target = "target";
	}

	public static class UrlActionArgumentValues
	{
		public const string Blank = "_blank";
	}

	/// <summary>
	/// Icon names of the action items.
	/// </summary>
	public static class Images
	{
		public const string Plus = "plus";
	}

	/// <summary>
	/// Alias of a query's root info area.
	/// </summary>
	public static class AliasNames
	{
		public const string RootAlias = "Root";
	}

	/// <summary>
	/// Field names shared by the info areas with a rep (MA, A1 and those based on them).
	/// </summary>
	public static class FieldIds
	{
		public const string RepId = "RepID";
	}
}
