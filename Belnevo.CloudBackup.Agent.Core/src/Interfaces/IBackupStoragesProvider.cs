/*
 * Builds the set of backup storages to use from a Settings instance.
 */
using System.Collections.Generic;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
	public interface IBackupStoragesProvider
	    {
	        IEnumerable<IBackupStorage> GetStorages(Settings settings);
	    }
}
