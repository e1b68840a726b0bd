namespace update.Configuration.Contracts
{
	/// <summary>
	/// Zero means no customization.
	/// </summary>
	public enum FieldControlCustomizationType
	{
		None = 0,
		Order = 1,
		DisplayAs = 2,
		// Designer: Values in record for list control control.
		Collapsed = 3,
		DisplayType = DisplayAs,
	}
}
