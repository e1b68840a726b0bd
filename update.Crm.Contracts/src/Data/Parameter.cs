namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Represents an SQL parameter marker of a query parameter.
	/// </summary>
	public class Parameter
	{
		/// <summary>
		/// Gets or sets the name of the parameter.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the value of the parameter.
		/// </summary>
		public object Value { get; set; }
	}
}
