namespace update.Configuration.Contracts
{
	/// <summary>
	/// None is zero and is the default for an unset argument type.
	/// </summary>
	public enum ActionArgumentType
	{
		None,
		Value,
		Record,
		Special,
		Form,
		RecordSet,
		Callback,
		Script, // String only.
	}
}
