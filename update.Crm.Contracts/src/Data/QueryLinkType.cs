namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines the way how to InfoAreas are linked within a query.
	/// </summary>
	public enum QueryLinkType
	{
		/// <summary>
		/// The InfoArea in the query must be present.
		/// </summary>
		With,
		/// <summary>
		/// The InfoArea in the query must not be present.
		/// </summary>
		Without,
		/// <summary>
		/// he InfoArea in the query is added to the resultset.
		/// </summary>
		Plus,
		/// <summary>
		/// The InfoArea in the query must be present. All entities are reduced to one entity.
		/// </summary>
		WithSummed,
		/// <summary>
		/// The InfoArea in the query is added to the resultset. All entities are reduced to one entity.
		/// </summary>
		PlusSummed,
		/// <summary>
		/// Any InfoArea can be root
		/// </summary>
		Root,
		/// <summary>
		/// The InfoArea in the query must be present.
		/// </summary>
		WithOptional,
		/// <summary>
		/// The InfoArea in the query must not be present.
		/// </summary>
		WithoutOptional,
		/// <summary>
		/// The InfoArea in the query must be present. All entities are reduced to one entity.
		/// </summary>
		WithSummedOptional,
		/// <summary>
		/// Checks if the referenced infoarea has the specified value.
		/// </summary>
		Having,
		/// <summary>
		/// Checks if the referenced infoarea has the specified value.
		/// </summary>
		HavingOptional,
		Default = With,
		Unspecified = With,
		Regular = With,
		Normal = With,
		Inner = With,
		InnerLink = With,
		Logical = 11,
		LogicalAllowExisting = 12,
		LogicalVirtual = 13,
		Virtual = 14,
		VirtualOrAllowExisting = 15,
		VirtualSweetSpot = 16,
		External = 17,
		ExternalVirtual = 18,
		ExternalVirtualOrAllowExisting = 19,
		LeftOuterLink = WithOptional,
		MultipleLeftOuterLinks = 20,
		ExistQuery = Having,
		ExistQuery_Optional = HavingOptional,
		MustQuery = With,
		MustQuery_Optional = WithOptional,
		SelectQuery = Plus,
		SelectNotExists = Without,
		SelectNotExists_Optional = WithoutOptional,
		SumRec_MustQuery = WithSummed,
		SumRec_MustQuery_Optional = WithSummedOptional,
		SumRec_SelectQuery = PlusSummed,
		PlusFilter = 27,
		PlusFilterSummed = 28,
		Source = 29,
		FilterOnly = 30,
		SummaryOnly = 31,
		SummaryOnlyWithOrderBy = 32,
		DetailedListWithDetailedSummaryInfo = 33,
		AllowEmptySingleValue = With,
		AllowEmptySingleValueAdd = WithSummed,
		AllowEmptySingleValueAddOptional = WithSummedOptional,
		AllowEmptySingleValueOptional = WithOptional,
		AllowEmptySubValueFrom = Having,
		AllowEmptySubValueFromOptional = HavingOptional,
		IgnoreEmptySingleValue = Without,
		IgnoreEmptySingleValueAdd = PlusSummed,
		IgnoreEmptySingleValueOneRecord = Plus,
		IgnoreEmptySingleValueOptional = WithoutOptional,
		InfoArea = 44,
		Extension = 45,
		Pipelined = 46,
		Properties = 47,
		Union = 48,
		View = 49,
		Child = 50,
		Reference = 51,
		ToParent = 52,
		InnerVirtualForProjection = 53,
		InnerVirtualNegative = 54,
		OuterVirtualForProjection = 55,
		OuterVirtualNegative = 56,
	}
}
