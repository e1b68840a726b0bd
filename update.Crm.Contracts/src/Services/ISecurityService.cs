/*
 * Lists the current rights and checks whether an application type may be used.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface ISecurityService
	{
		IRight[] GetCurrentRights();

		bool IsAllowedToUse(ApplicationType applicationType);
	}
}
