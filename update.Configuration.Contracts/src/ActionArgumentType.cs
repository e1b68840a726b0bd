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
		DataSource,
		Row,
		Column,
		Item,
		RowToSelect,
		// Other names the callers use for the types above.
		Unspecified = None, Constant = Value, String = Value, Text = Value,
		RecordWithValue = Record, RecordUid = Record, Uid = Record,
		Expression = Special, ValueWithRecord = Form, CallbackWithArgs = Callback, Evaluable = Script,
	}
}
