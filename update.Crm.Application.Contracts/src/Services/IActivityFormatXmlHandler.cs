/*
 * Reads an activity's format XML and reports status for each channel and for the email channel,
 * plus the mandatory XPaths and expand fields a format must provide. GetFormatContents yields the
 * IFormatContents that GetActivityFormatEmailChannelStatus takes.
 */
using update.Crm.Contracts.CampaignManagement;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.Formats;
using update.Crm.Formats;

namespace update.Crm.Contracts.Services
{
    public interface IActivityFormatXmlHandler
        {
        /// <summary>
        /// Keyed by a channel name and an execution uid, unlike the other lookups, which take an
        /// activity uid.
        /// </summary>
        FormatChannelMandatoryExpandFieldsDefinition GetFormatChannelMandatoryExpandFieldsDefinition(string channel, RecordUid activityExecutionUid);
        FormatMandatoryXPathsDefinition GetFormatMandatoryXPathsDefinition(RecordUid activityUid);
        ActivityFormatChannelStatus GetFormatChannelStatus(RecordUid activityUid);

        string[] AllRequiredPaths { get; }
        IFormatContents<XmlFormatBody> GetFormatContents(RecordUid activityUid);
        ActivityFormatEmailChannelStatus GetActivityFormatEmailChannelStatus(IFormatContents<XmlFormatBody> formatContents);
        }
}
