/*
 * Exposes configured processes and process steps to channel clients. Each method gets a unit
 * service from the current ConfigurationSession and looks the unit up by name. It then either
 * feeds the unit to the channel writer or returns a graph built by that same service. When the
 * lookup returns null, the feed methods write nothing and the graph methods return null.
 */
using update.Configuration.Extensions;
using update.Configuration.Contracts.Services;
using update.Configuration.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Extensions;
using update.Web.Services;
using System;
using update.Lib.Contracts.Graphs;
using ConfigurationSession = update.Configuration.ConfigurationSession;

namespace update.Web.Channels
{
    [ Channel ]
    public class ProcessChannel : Channel
    {
        [ ChannelMethod ]
        public void GetProcess(IChannelWriter writer, string name)
        {
            // The name is checked before any service lookup. The graph methods below have no such
            // check and pass their name straight to GetUnit.
            if ( name == null )
                throw new ArgumentNullException ( "name" );

            var processService = ConfigurationSession.GetUnitService<IProcessService>();
            var process = processService.GetUnit<Process>(name);

            if (process != null)
                process.Feed ( writer );
        }

        [ ChannelMethod ]
        public void GetStep ( IChannelWriter writer, string name, bool forceLegacy = false )
        {
            if ( name == null )
                throw new ArgumentNullException ( "name" );

            var processStepService = ConfigurationSession.GetUnitService<IProcessStepService>();
            ProcessStep step;

            // forceLegacy switches to the converted legacy lookup across the configuration
            // hierarchy instead of the plain GetUnit. Either path may yield null, in which case
            // nothing is fed.
            if (forceLegacy)
                step = processStepService.GetConvertedLegacyUnit(name, UnitLookupOptions.ConfigurationHierarchy);
            else
                step = processStepService.GetUnit<ProcessStep>(name);

            if (step != null)
                step.Feed ( writer );
        }

        [ChannelMethod]
        public Graph GetProcessGraph(string processName)
        {
            var service = ConfigurationSession.GetUnitService<IProcessService>();
            var process = service.GetUnit<Process>(processName);

            // The graph is built by the same service instance that resolved the process.
            return ( process != null ) ? service.BuildGraph(process) : null;
        }

        [ChannelMethod]
        public Graph GetProcessStepGraph(string stepName)
        {
            var service = ConfigurationSession.GetUnitService<IProcessStepService>();
            var processStep = service.GetUnit<ProcessStep>(stepName);

            return ( processStep != null ) ? service.BuildGraph(processStep) : null;
        }
    }
}
