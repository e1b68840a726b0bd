namespace update.Crm.Contracts.Filters
{
	/// <summary>
	/// Defines a comparison operator to compare two fields.
	/// </summary>
	public enum ComparisonOperator
	{
		/// <summary>
		/// No comparison operator applies.
		/// </summary>
		None		= 0,
		/// <summary>
		/// Compare if two fields are equal.
		/// </summary>
		Equal		= 1,
		/// <summary>
		/// Compare if two fields are not equal.
		/// </summary>
		NotEqual	= 2,
		/// <summary>
		/// Compare if one fields is greater than an other.
		/// </summary>
		Greater		= 3,
		/// <summary>
		/// Compare if one fields is greater than or equal an other.
		/// </summary>
		GreaterEqual= 4,
		/// <summary>
		/// Compare if one fields is less than an other.
		/// </summary>
		Less		= 5,
		/// <summary>
		/// Compare if one fields is less than or equal an other.
		/// </summary>
		LessEqual	= 6,
		/// <summary>
		/// Compare if one field is included in an serie of fields.
		/// </summary>
		Included	= 7,
		/// <summary>
		/// Compare if one field is not included in an serie of fields.
		/// </summary>
		NotIncluded	= 8,
		/// <summary>
		/// Compare if a string field is similar to an other string field.
		/// </summary>
		Like		= 9,
		Normal = None,
		EqualTo = Equal,
		Equals = Equal,
		NotEqualTo = NotEqual,
		NotEquals = NotEqual,
		Unequal = NotEqual,
		GreaterThan = Greater,
		GreaterOrEqual = GreaterEqual,
		GreaterThanOrEqual = GreaterEqual,
		LessThan = Less,
		LessThanOrEqual = LessEqual,
		Between = 10,
		Range = Between,
		BetweenInclusive = 11,
		Contains = 12,
		NotContains = 13,
		Ilike = 14,
		NotLike = 15,
		RegexMatch = 16,
		EmptySet = 17,
		NotEmptySet = 18,
		Present = 19,
		ApproximatelyGreater = 20,
	}
}
