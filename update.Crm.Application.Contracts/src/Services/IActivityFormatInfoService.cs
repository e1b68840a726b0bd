/*
 * Declares operations on an activity's format: checking channel configuration, naming the default
 * format and default-values formats, reading and loading format records, and attaching a format to
 * an activity. Format XML is parsed by ParseContents into FormatContents of XmlFormatBody, which
 * is the source type that ApplyFormatContents takes.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Formats;
using update.Crm.Formats;

namespace update.Crm.Contracts.Services
{
    public interface IActivityFormatInfoService
    {
        bool AllChannelsAreProperlyConfigured(RecordUid activityUid);
        bool ActivityFormatExists(IBusinessObject execution);

        /// <summary>
        /// Returnerer navne på alle active channels som defineret i IActivityFormatChannelService.Channels 
        /// </summary>
        string[] GetActiveChannels(RecordUid activityUid);

        string GetDefaultActivityFormatName(RecordUid activityUid);
        
        string GetDefaultActivityDefaultValuesName(RecordUid activityUid);
        
        string GetDefaultActivityDefaultValuesMailingName(RecordUid activityUid);
        
        IBusinessObject GetDefaultValuesFormat(string formatName);

        FormatContents<XmlFormatBody> ParseContents(string formatXml);

        void AttachFormat(RecordUid activityUid, string formatOwnerAlias, RecordId formatRecordId);

        IBusinessObject ReadFormat(string formatName);

        /// <summary>
        /// Takes both the parsed source contents and the raw formatXml string, so the
        /// implementation has the XML text alongside its parsed form; the target is only the
        /// IFormatContents interface.
        /// </summary>
        void ApplyFormatContents(FormatContents<XmlFormatBody> sourceContents,
            IFormatContents<XmlFormatBody> targetContents,
            string formatXml);

        IEnumerable<IBusinessObject> GetActivityExecutionsLinkedToFormat(IBusinessObject format);
        bool IsActivityFormat(IBusinessObject format);
        IBusinessObject LoadFormat(RecordUid formatUid);
        }
}
