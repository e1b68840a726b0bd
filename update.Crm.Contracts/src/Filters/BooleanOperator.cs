namespace update.Crm.Contracts.Filters
{
	/// <summary>
	/// Defines a boolean operator to combine filter nodes.
	/// </summary>
	public enum BooleanOperator
	{
		/// <summary>
		/// No boolean operator applies.
		/// </summary>
		None = 0,
		/// <summary>
		/// All combined conditions must apply.
		/// </summary>
		And = 1,
		/// <summary>
		/// At least one of the combined conditions must apply.
		/// </summary>
		Or = 2,
		Undefined = None,
		AndNot = 3,
	}
}
