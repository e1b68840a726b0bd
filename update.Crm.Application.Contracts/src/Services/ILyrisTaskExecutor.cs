/*
 * Runs a LyrisTask built by ILyrisTaskCreator and checks its response for success. The new()
 * constraint lets implementations construct a response of the requested type.
 */
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Responses;

namespace update.Crm.Contracts.Services
{
    public interface ILyrisTaskExecutor
    {
        TResponse ExecuteTask<TResponse>(LyrisTask<TResponse> task)
            where TResponse : LyrisResponseBase, new();

        bool ExecutionWasSuccessful<TResponse>(TResponse response) where TResponse : LyrisResponseBase, new();
    }
}
