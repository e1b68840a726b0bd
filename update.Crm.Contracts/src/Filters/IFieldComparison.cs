namespace update.Crm.Contracts.Filters
{
	/// <summary>
	/// Defines a filter node which compares a fieldValue with a fixed value.
	/// </summary>
	public interface IFieldComparison
	{
		#region Properties

		/// <summary>
		/// Value is an untyped object. Operator None means no comparison applies.
		/// </summary>
		int FieldId { get; }
		ComparisonOperator Operator { get; }
		object Value { get; }
		IFilterNode FilterNode { get; }

		#endregion // Properties
	}
}
