/*
 * Lists a tenant's analytics models, either as names only or as full model objects.
 */
using System.Collections.Generic;
using update.Configuration.Contracts.Analytics;

namespace update.Configuration.Contracts.Services
{
	public interface IAnalyticsService
	{
		IEnumerable<string> GetAnalyticsModelNames(string tenantId);
		IEnumerable<AnalyticsModel> GetAnalyticsModels(string tenantId);
	}
}
