/*
 * Reads and saves the scheduler tasks as an array; ClientSchedulerManager implements it.
 */
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface IClientSchedulerManager
    {
        SchedulerTask[] ReadSchedulerTasks();
        void SaveSchedulerTasks(SchedulerTask[] tasks);
    }
}
