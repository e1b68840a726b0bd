using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Picks delivery channels for campaign activity executions against the channel status of an
    /// activity format.
    /// </summary>
    public interface IActivityExecutionChannelService
        {
        IEnumerable<string> Channels { get; }
        /// <summary>
        /// True only when every channel the status marks active is also ready, so a single unready
        /// channel is enough to block.
        /// </summary>
        bool AllActiveChannelsAreReady(ActivityFormatChannelStatus channelStatus);
        string[] GetActiveChannelNames(ActivityFormatChannelStatus channelStatus);
        /// <summary>
        /// A channel counts only when it is both active and ready; active alone is not enough.
        /// </summary>
        bool ChannelIsActiveAndReady(string channelName, ActivityFormatChannelStatus channelStatus);

        /// <summary>
        /// Returnerer hvilken kanal der skal bruges givet følgende parametre:
        /// - Givet business object (targetGroupEntity)
        /// - Channel der skal foretrækkes (firstPriorityChannel)
        /// - Collection med alle aktive channels (activeChannelNames)
        ///
        /// Er preferred channel ikke en aktiv channel, bliver der forsøgt med de andre channels i rækkefølgen i channel definitionen.
        /// </summary>
        /// <param name="targetGroupEntity">En forretningsobjekt der er koblet til en aktivitet, og som repræsenterer den enkelte deltager (fx. Kontakt eller Standardkontakt direkte)</param>
        /// <param name="firstPriorityChannel">Streng med directCode for den prioriteret kanal (fx. "E" for email)</param>
        /// <param name="activeChannelNames">Readonlylist med directcodes for aktive kanaler (fx. ["P", "E"])</param>
        string GetChannelToAssignTo(IBusinessObject targetGroupEntity, string firstPriorityChannel,
            IEnumerable<string> activeChannelNames);
        }
}
