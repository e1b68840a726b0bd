using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Formats;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped Lyris business service. Written: the look-up of the activity target groups (AG) of a Lyris contact,
    /// which the Lyris sync middleware consumer (part 047) calls for each contact update. The other members, which the
    /// marketing channels call to transfer target groups and messages to Lyris, are not written yet and refuse.
    /// </summary>
    [Export(typeof(ILyrisBusinessService), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisBusinessService : ILyrisBusinessService, IInitAndDisposableService
    {
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }

            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        /// <summary>
        /// The target groups whose Lyris contact is <paramref name="lyrisContactId"/> (its e-mail address) in the mailing
        /// list, and of the message when <paramref name="messageId"/> is given.
        /// </summary>
        public IEnumerable<IBusinessObject> GetTargetGroupEntities(string lyrisContactId, string mailingListId, string messageId)
        {
            FilterNodeBase filter = Filter.Equals(ActivityTargetGroupFieldIds.LyrisContactId, lyrisContactId)
                & Filter.Equals(ActivityTargetGroupFieldIds.LyrisMailingListId, mailingListId);
            if (messageId != null)
            {
                filter &= Filter.Equals(ActivityTargetGroupFieldIds.LyrisMessageId, messageId);
            }

            return _services.GetInfoAreaService("AG").Find().Where(filter).Execute().ToList();
        }

        public LyrisRelatedInformationState GetLyrisState(RecordUid activityExecutionUid) => throw NotWritten();
        public bool ActivityIsReadyForTransferToLyris(RecordUid activityUid) => throw NotWritten();
        public LyrisEmailFormatType GetLyrisEmailFormatType(RecordUid activityUid) => throw NotWritten();
        public LyrisEmailFormatType GetLyrisEmailFormatType(IBusinessObject execution) => throw NotWritten();
        public void SetLyrisEmailFormatType(RecordUid activityExecutionUid, LyrisEmailFormatType lyrisEmailFormatType) => throw NotWritten();
        public FormatChannelMandatoryExpandFieldsDefinition GetLyrisMandatoryExpandFieldsDefinition() => throw NotWritten();
        public string GetLyrisMailingListIdFromActivity(RecordUid activityUid) => throw NotWritten();
        public string GetLyrisMailingListIdFromActivity(IBusinessObject activity) => throw NotWritten();
        public string GetLyrisMessageIdFromActivity(RecordUid activityUid) => throw NotWritten();
        public string GetLyrisMessageIdFromActivityExecution(IBusinessObject activityExecution) => throw NotWritten();
        public string GetLyrisMailingListIdFromTargetGroupEntity(RecordUid targetGroupUid) => throw NotWritten();
        public void SaveLyrisMailingListId(string mailingListId, RecordUid activityUid) => throw NotWritten();
        public bool AllMandatoryFieldsAreSet(IBusinessObject execution, FormatChannelMandatoryExpandFieldsDefinition requiredFieldsDefinition) => throw NotWritten();
        public void SaveLyrisContactEmailIfNeeded(IBusinessObject activityTargetGroup, string lyrisEmail) => throw NotWritten();
        public string GetLyrisMessageHtmlContent(IBusinessObject activityExecution) => throw NotWritten();
        public string GetLyrisMessageTextContent(IBusinessObject activityExecution) => throw NotWritten();
        public TransferTargetGroupToLyrisOverview GetTransferTargetGroupToLyrisOverview(RecordUid activityUid) => throw NotWritten();
        public void SaveLyrisMessageId(string messageId, RecordUid activityUid) => throw NotWritten();
        public string GetLyrisContactEmail(RecordUid targetGroupRecordUid) => throw NotWritten();
        public string GetLyrisContactEmail(IBusinessObject targetGroupEntity) => throw NotWritten();
        public string GetLyrisContactEmailToBeUsed(IBusinessObject targetGroupEntity) => throw NotWritten();
        public string ConstructLyrisMessageUrl(string messageId, string mailingListId) => throw NotWritten();
        public string ConstructLyrisMailingListUrl(string mailingListId) => throw NotWritten();
        public string ConstructLyrisSegmentUrl(string segmentId, string mailingListId) => throw NotWritten();
        public void AdjustLyrisMailingListId(RecordUid activityExecutionUid, IFormatContents<XmlFormatBody> contents) => throw NotWritten();
        public bool TargetGroupHasBeenTransferredToLyris(RecordUid activityUid) => throw NotWritten();
        public string GetLyrisFromEmail(IBusinessObject businessObject) => throw NotWritten();
        public string GetLyrisFromName(IBusinessObject businessObject) => throw NotWritten();
        public string GetLyrisSubject(IBusinessObject businessObject) => throw NotWritten();
        public int GetTargetGroupEntitiesNotTransferedToLyrisCount(RecordUid activityUid) => throw NotWritten();
        public IList<CrmFieldForLyrisSelectionInfo> GetCrmFieldsCandidateForDemographicsInLyris(RecordUid activityUid) => throw NotWritten();
        public void SaveCrmFieldsToBeUsedAsDemographics(CrmFieldForLyrisSelectionInfo[] fields, RecordUid activityUid) => throw NotWritten();
        public IEnumerable<IBusinessObject> GetTargetGroupEntitiesToTransferToLyris(RecordUid activityUid) => throw NotWritten();
        public int CountTargetGroupEntitiesToTransferToLyris(RecordUid activityUid) => throw NotWritten();
        public void SaveCrmFieldsDemographicsMappings(LyrisDemographicMapping[] demographicMappings, RecordUid activityUid) => throw NotWritten();
        public LoadCrmFieldsDemographicsMappingsReply LoadCrmFieldsDemographicsMappings(RecordUid activityUid) => throw NotWritten();
        public LoadCrmFieldsDemographicsMappingsReply LoadCrmFieldsDemographicsMappingsWithPotentialMappings(RecordUid activityUid) => throw NotWritten();
        public LyrisNewDemographicInfo GetNewLyrisDemographicInfo(RecordUid activityUid, LyrisDemographicMapping mapping) => throw NotWritten();
        public bool IsTransferAlreadyScheduled(RecordUid activityUid) => throw NotWritten();
        public void SaveLyrisSegmentId(RecordUid activityUid, string lyrisSegmentId) => throw NotWritten();
        public string GetLyrisSegmentId(RecordUid activityUid) => throw NotWritten();
        public int GetEmailFieldId(string infoAreaId) => throw NotWritten();
        public bool IsActivityExecutionIdDemographicIdConfigured() => throw NotWritten();
        public string[] GetLyrisOptionsFromCrmFieldSchema(IFieldSchema fieldSchema, LanguageUid languageUid) => throw NotWritten();
        public LyrisMessageUrlInfo GetLyrisMessageUrlInfo(string lyrisMessageId, string lyrisMailingListId) => throw NotWritten();
        public LyrisDemographicType[] GetCompatibleDemographicTypes(FieldDataType fieldDataType) => throw NotWritten();
        public MappingsValidationResultInfo ValidateMappings(LyrisDemographicMapping[] mappings) => throw NotWritten();
        public string GetNewMailingListSuggestedName(RecordUid activityUid, LyrisMailingList[] currentMailingLists) => throw NotWritten();
        public IList<IBusinessObject> GetActivitiesFromLyrisMailingListId(string mailingListId, string messageId) => throw NotWritten();
        public bool LyrisMessageSendoutHasBeenStarted(RecordUid activityExecutionUid) => throw NotWritten();
        public void SaveLyrisEmailResponseUrl(RecordUid responseUid, string lyrisEmailResponseUrl) => throw NotWritten();
        public string GetLyrisEmailResponseUrl(RecordUid responseUid) => throw NotWritten();
        public bool DetachMessage(RecordUid activityExecutionUid) => throw NotWritten();
        public IBusinessObject GetActivityFromSegmentId(string segmentId) => throw NotWritten();
        public void RefreshSegmentContacts(string mailingListId, IEnumerable<string> segmentIds) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This member of the Lyris business service is not written yet.");
        }
    }
}
