/*
 * Names scheduler operation kinds as integer codes; some codes are explicitly set.
 */
namespace update.Crm.Contracts.Services
{
	public enum SchedulerOperationType
	{
		Assistance,
		Campaign,
		Activity,
		Phone,
		Inventory,
		AttachBusinessLines,
		Selection,
		QueryResult,
		AutoSelection,
		XmlReport,
		EvaluationHotel, 
		EvaluationTheme,
		GenerateSupport,
		LastUserEntry,
		BulkUpdate,
		BulkDelete,
		BulkDeleteNoCom,
		/// <summary>
		/// Codes 17 to 21 stay unused; LyrisTransfer follows as 23.
		/// </summary>
		KpiCalculation = 22,
		LyrisTransfer,
		Workflow = 1000,
		Undefined,
		/// <summary>
		/// Alias of BulkDelete, so both names share value 15.
		/// </summary>
		BulkFullDelete = BulkDelete,
		BulkPartialDelete = 1002,
	}
}
