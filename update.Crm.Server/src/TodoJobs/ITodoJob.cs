using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Jobs;

namespace update.Crm.Server.TodoJobs
{
    /// <summary>
    /// Values are numeric job codes; 16 and 22 are skipped, so existing numbers must not be
    /// shifted.
    /// </summary>
    internal enum TodoExecutionType
    {
        CalculateSupportCosts = 0,
        CalculateCampaign = 1,
        CalculateActivity = 2,
        GenerateTelEmail = 3,
        UpdateInventory = 4,
        AttachSalesGroups = 5,
        SelectionExecute = 6,
        CreateQueryResultSnapshot = 7,
        SelectionsExecuteAuto = 8,
        ReportsExecuteBatch = 9,
        CalculateEvaluationOfAccommodation = 10,
        CalculateEvaluationOfTopic = 11,
        UpdateTerritoryManagement = 12,
        BatchUpdate = 13,
        BatchDelete = 14,
        BatchDeleteNoCom = 15,
        BuildCalendars = 17,
        GenerateRootId = 18,
        EnterpriseStructures = 19,
        ArticleStructures = 20,
        ImportExport = 21,
        LyrisTransfer = 23,
        /// <summary>
        /// Must match the number in the export name of the workflow job.
        /// </summary>
        WorkflowExecute = 1000
    }

    /// <summary>
    /// A to-do job carries its request as a property.
    /// </summary>
    public interface ITodoJob : IJob
    {
        TodoExecutionRequest Request { get; set; }
    }
}
