/*
 * Maps one record uid to a sequence of record uids, using the given service locator.
 */
using System.Collections.Generic;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	public interface IAddressResolver
		{
		IEnumerable<RecordUid> Resolve(IServiceLocator services, RecordUid uid);
		}
}
