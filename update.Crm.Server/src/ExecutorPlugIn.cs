/*
 * Plug-in variant whose ScheduleJob override has an empty body, so it schedules no jobs from the
 * settings.
 */
using System.Xml;
using update.Lib.Contracts.Jobs;

namespace update.Crm.Server
{
    public sealed class ExecutorPlugIn : PlugIn
    {
        protected override void ScheduleJob(IJobManager jobManager, XmlNode jobsNode)
        {
        }
    }
}
