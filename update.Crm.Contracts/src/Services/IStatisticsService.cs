/*
 * Init-and-dispose service that computes data of a given type for a single record.
 */
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	public interface IStatisticsService : IInitAndDisposableService
	{
		void ComputeData(ComputeDataType computationType, RecordUid record);
	}
}
