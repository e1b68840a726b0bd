namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// Provides a catalog of all supported to-do types.
	/// </summary>
	[FixedCatalogAttribute(FixedCatalog.TodoType)]
	public enum TodoType
	{
		/// <summary>
		/// Appointment planning to-do type.
		/// </summary>
		AppointmentPlanning = 0,

		/// <summary>
		/// Completion to-do type.
		/// </summary>
		Completion = 1,

		/// <summary>
		/// Permission to-do type.
		/// </summary>
		Permission = 2,

		/// <summary>
		/// Edit activity target group to-do type.
		/// </summary>
		EditActivityTargetGroup = 3,

		/// <summary>
		/// Execute activity to-do type.
		/// </summary>
		ExecuteActivity = 4,

		/// <summary>
		/// Calculation to-do type.
		/// </summary>
		Calculation = 5,

		/// <summary>
		/// Verification to-do type.
		/// </summary>
		Verification = 6,
		ActivationAttach = 7,
		ActivationExecute = 8,
		Owner = Calculation,
		RequestedJob = Calculation,
	}
}
