namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// The event execution strategy in case multiple event handlers are defined and
	/// some event handler wants to exit execution.
	/// </summary>
	public enum EventControlFlow
	{
		/// <summary>
		/// The default execution strategy. Execute the next event handler.
		/// </summary>
		Continue = 0,

		/// <summary>
		/// If a specified BO should be created/updated and there exists more than one
		/// insert/update event handler Use this value to abort the operation. 
		/// Currently this will work on InsertingAsync and UpdatingAsync event handlers only. 
		/// Note: This will stop the chain of event execution, meaning that no other event 
		/// handlers will execute.
		/// </summary>
		AbortOperation = 1,

		/// <summary>
		/// Indicates that the global execution is completed.
		/// Note: This will stop the chain of event execution, meaning that no other event 
		/// handlers will execute.
		/// </summary>
		EndSuccessful = 2,

		/// <summary>
		/// Indicates that the global execution is completed with failures.
		/// Note: This will stop the chain of event execution, meaning that no other event 
		/// handlers will execute.
		/// </summary>
		EndFailure = 3,
		Default = Continue,
		None = Continue,
		Proceed = Continue,
		Abort = AbortOperation,
		ExecuteDefault = Continue,
		Cancel = 5,
		CancelOperation = 6,
		CancelOperationAndThrow = 7,
		CancelOperationWithNonEosResult = 8,
		CancelSave = 9,
		AbortWithException = 10,
		SkipAction = 11,
		Skip = SkipAction,
		SkipSave = 12,
		ProceedWithoutRaisingClosingEvent = 13,

		/// <summary>
		/// A command stops after its PreExecute handlers have run and its results are set up, without running its query.
		/// </summary>
		StopProcessing = 14,
		StopPropagation = 14,
		Normal = 15,
		DoNotInvokeOtherHandlers = StopPropagation,
	}
}
